/*
 * Shows one rune skill slot in two states, with TypeAbility[0] as the empty panel and
 * TypeAbility[1] as the equipped one. Awake records the empty panel's starting text so
 * InitRuneAbility can put it back. SetAbilityRune switches panels, writes the skill name and loads
 * the icon as a rune.
 */
using GDS_ClientDefine;
using UnityEngine;
using UnityEngine.UI;

public class AbilityRuneSetUI : MonoBehaviour
{
	public void SetAbilityRune(string skillName, GDS_Skill _skillInfo, string iconpath)
	{
		this.skillInfo = _skillInfo;
		this.TypeAbility[0].SetActive(false);
		this.TypeAbility[1].SetActive(true);
		this.AbilityEquipText.text = string.Format("{0}", skillName);
		this.LoadAssetIcon(UIAssetIcon.IconType.Rune, iconpath);
		if (null != this.alignIconText)
		{
			// The name's rendered width is read after the text is set, so the icon is aligned
			// against the new name.
			this.alignIconText.AlignIconText(this.AbilityEquipText.preferredWidth);
		}
	}

	/// <summary>
	/// Back to the empty state: the unequipped panel with the text it had at Awake.
	/// </summary>
	public void InitRuneAbility()
	{
		this.skillInfo = null;
		this.TypeAbility[0].SetActive(true);
		this.TypeAbility[1].SetActive(false);
		if (this.AbilityUnEquipText != null)
		{
			this.AbilityUnEquipText.text = this.InitTypeOneText;
		}
		if (null != this.assetIcon)
		{
			this.assetIcon.UnloadImage();
		}
	}

	private void LoadAssetIcon(UIAssetIcon.IconType _icon_type, string _path)
	{
		if (null != this.assetIcon)
		{
			this.assetIcon.iconType = _icon_type;
			this.assetIcon.LoadImage(_path, true);
		}
	}

	private void Awake()
	{
		// Awake runs before any Init call, so the saved text is what the label held when loaded,
		// or empty if there is no label.
		this.InitTypeOneText = string.Empty;
		if (this.AbilityUnEquipText != null)
		{
			this.InitTypeOneText = this.AbilityUnEquipText.text;
		}
	}

	public Text AbilityUnEquipText;

	public Text AbilityEquipText;

	public UIAssetIcon assetIcon;

	public AlignUI_IconText alignIconText;

	public GameObject[] TypeAbility;

	private GDS_Skill skillInfo;

	private string InitTypeOneText = string.Empty;
}
