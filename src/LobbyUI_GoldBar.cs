/*
 * Writes a gold value to valueText through Helper_Account.ConvertGoodsNumber, enabling rich text
 * only when the formatted string contains "color".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LobbyUI_GoldBar : MonoBehaviour 
{	
	public Text valueText;
	

	void OnEnable()
	{
		UpdateGoldBar();
	}
	
	void OnDisable()
	{
	}

	void UpdateGoldBar() 
	{
	}

	void SetGoldBar(int value)
	{
		if (null != valueText)
		{
			valueText.text = Helper_Account.ConvertGoodsNumber(value);

            // Plain numbers keep rich text off, so only the formatted output that carries "color"
            // is parsed as markup.
            if (valueText.text.Contains("color"))
            {
                valueText.supportRichText = true;
            }
            else
            {
                valueText.supportRichText = false;
            }
        }
    }

    void notifyChangedGoldBar(int value)
    {
		SetGoldBar(value);
	}
}
