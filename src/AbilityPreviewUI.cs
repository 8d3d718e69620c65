/*
 * Shows one ability's values, formatted by inspector settings. OnEnable localizes the name label
 * from prevAbilType. Every SetAbility variant passes its numbers through ConvertToString, which
 * picks integer or one to three decimal places and then adds a percent sign and a leading plus if
 * those are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbilityPreviewUI : MonoBehaviour
{
	private void OnEnable()
	{
		if (null != this.txtAbilityName)
		{
			LocalizeString component = this.txtAbilityName.GetComponent<LocalizeString>();
			if (null != component)
			{
				// The key is applied again each time the object is enabled, with no format
				// arguments.
				component.SetLocaleKey(this.GetAbilityNameKey(), new string[0]);
			}
		}
	}

	public void SetAbility(float curr, float prev)
	{
		if (null != this.txtCurrentAbility)
		{
			this.txtCurrentAbility.text = this.ConvertToString(curr);
		}
		if (null != this.txtPreviewAbility)
		{
			this.txtPreviewAbility.text = this.ConvertToString(prev);
		}
	}

	public void SetAbility(float curr)
	{
		if (null != this.txtCurrentAbility)
		{
			this.txtCurrentAbility.text = this.ConvertToString(curr);
		}
	}

	public void SetAbilityWithDetail(float total, int added)
	{
		if (null != this.txtCurrentAbility)
		{
			if (added > 0)
			{
				// The change goes through the same formatting as the total. A negative change is
				// made positive first, so its minus comes from the format string. A zero change
				// shows the total alone.
				this.txtCurrentAbility.text = string.Format("{0} <color=#D1FF00FF>(+{1})</color>", this.ConvertToString(total), this.ConvertToString((float)added));
			}
			else if (added < 0)
			{
				added = Mathf.Abs(added);
				this.txtCurrentAbility.text = string.Format("{0} <color=#D1FF00FF>(-{1})</color>", this.ConvertToString(total), this.ConvertToString((float)added));
			}
			else
			{
				this.txtCurrentAbility.text = string.Format("{0}", this.ConvertToString(total));
			}
		}
	}

	private string ConvertToString(float val)
	{
		string text = string.Empty;
		NumberViewType numberViewType = this.numberViewType;
		// A view type outside the four handled values leaves the number part empty.
		if (numberViewType != NumberViewType.Integer)
		{
			if (numberViewType != NumberViewType.One_decimal_point)
			{
				if (numberViewType != NumberViewType.Two_decimal_point)
				{
					if (numberViewType == NumberViewType.Three_decimal_point)
					{
						text = val.ToString("0.000");
					}
				}
				else
				{
					text = val.ToString("0.00");
				}
			}
			else
			{
				text = val.ToString("0.0");
			}
		}
		else
		{
			text = Helper_Account.ConvertGoodsNumber(Mathf.RoundToInt(val));
		}
		// The percent sign goes on before the plus, so 12.5 with One_decimal_point and both flags
		// gives "+12.5%".
		if (this.IsPercentType)
		{
			text = string.Format("{0}%", text);
		}
		if (this.ShowPlus)
		{
			text = string.Format("+{0}", text);
		}
		return text;
	}

	private string GetAbilityNameKey()
	{
		// The key is the enum member's name after "ui_", so renaming a PreviewAbilType member
		// changes the key looked up.
		return "ui_" + this.prevAbilType.ToString();
	}

	public PreviewAbilType prevAbilType;

	public NumberViewType numberViewType;

	public bool IsPercentType;

	public bool ShowPlus;

	public Text txtAbilityName;

	public Text txtCurrentAbility;

	public Text txtPreviewAbility;
}
