/*
 * Fills up to three optional labels with an ability name and its current and preview values as
 * plain integers; any label left unassigned is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbilityPreview : MonoBehaviour
{
	public void SetAbility(string strAbilName, int curr, int prev)
	{
		if (null != this.txtAbilityName)
		{
			this.txtAbilityName.text = strAbilName;
		}
		if (null != this.txtCurrentAbility)
		{
			this.txtCurrentAbility.text = curr.ToString();
		}
		if (null != this.txtPreviewAbility)
		{
			this.txtPreviewAbility.text = prev.ToString();
		}
	}

	public Text txtAbilityName;

	public Text txtCurrentAbility;

	public Text txtPreviewAbility;
}
