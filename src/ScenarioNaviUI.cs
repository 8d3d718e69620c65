using UnityEngine;
using UnityEngine.UI;

public class ScenarioNaviUI : MonoBehaviour
{
	public Animator animator;
	public Text naviText;
	public RectTransform naviRectTransform;
		
	void OnEnable()
	{
		float fontSize = naviText.fontSize;
		float textHeight = naviText.preferredHeight;
		if(null != naviRectTransform)
		{
			Vector2 rectSize = naviRectTransform.sizeDelta;
			if(rectSize.y < textHeight)
			{
				// Grows only when the text overflows, padding by two font sizes top and bottom
				// combined.
				rectSize.y = textHeight + fontSize*2;
				naviRectTransform.sizeDelta = rectSize;
			}
		}
	}

	void OnDisable()
	{

	}

	// 이 함수가 진짜 비용이 든다면 update로 만들 수도 있긴 하지만 일단은 탭 했을때 trigger로 변경.
	public void EnableAnimator()
	{
		// The animator is switched on per tap, and an animation event turns it back off when the
		// clip ends.
		if(null != animator && animator.enabled == false)
			animator.enabled = true;
	}

	// Animator가 수행이 끝난 후에 animation event에 의해서 호출되는 함수.
	public void DisableAnimator()
	{
		if(null != animator && animator.enabled == true)
			animator.enabled = false;
	}
}
