/*
 * Keeps the Text on this object colored to match a Toggle, a Button and a cover object, polling
 * their state each frame and recoloring only when a watched value changes. The button's
 * interactable flag also shows or hides the cover, and the cover check runs right after it, so
 * both give the same color.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonTextColor : MonoBehaviour {

	public Button button;
	public Toggle toggle;
	public GameObject blindImage;

	public Color defaultColor;
	public Color interactableColor;

	private Text _text = null;

	private bool _interactable;
	private bool _activeSelf;
	private bool _toggleOn;

	//==============================
	// description   : 更新
	//==============================
	void Update () {

		//トグルボタン押しピカピカ
		if(null != toggle)
		{
			// Awake never reads the toggle, so _toggleOn starts false and a toggle that is already
			// on gets colored on the first frame.
			if(_toggleOn != toggle.isOn){
					
				_toggleOn = toggle.isOn;

				//色設定
				SetText(_toggleOn);
			}

		}

		//ボタン設定
		if(null != button)
		{
			if(_interactable != button.interactable)
			{
				_interactable =button.interactable;
				
				//色設定
				SetText(_interactable);
				
				//目隠し設定
				if(null != blindImage)
				{
					blindImage.SetActive(!_interactable);
				}
			}
		}
	
		//目隠し設定
		if(null != blindImage)
		{
			if(_activeSelf != blindImage.activeSelf)
			{
				_activeSelf = blindImage.activeSelf;

				//色設定
				SetText(!_activeSelf);

			}
		}
	}

	/// <summary>
	/// テキストに色付ける
	/// </summary>
	/// <param name="_is_default">If set to <c>true</c> default.</param>
	public void SetText(bool _is_default)
	{
		if(null ==_text)
		{
			_text=GetComponent<Text>();
		}

		//色設定
		if(null != _text)
		{
			// True gives defaultColor, so an interactable button or a hidden cover uses
			// defaultColor, and a disabled button or a shown cover uses interactableColor.
			_text.color = _is_default ? defaultColor : interactableColor;
		}
	}
	
	//==============================
	// description   : 初期化
	//==============================
	void Awake () {

		if(null != button)
		{
			_interactable =button.interactable;

			//色設定
			SetText(_interactable);
			
			//目隠し設定
			if(null != blindImage)
			{
				blindImage.SetActive(!_interactable);
			}
		}

		if(null != blindImage)
		{
			_activeSelf = blindImage.activeSelf;

			//色設定
			SetText(!_activeSelf);
		}
	}

}
