/*
 * Holds one in-app product's store data and derives a display price from its micro-unit amount.
 * The constructor stores the raw fields, converts amountMicros to a double, applies a fixed
 * multiplier and custom format for KRW and RUB, uses the shared currency helper for other codes,
 * then logs everything; shopID stays 0 until SetShopID is called.
 */
using System;
using UnityEngine;

public class InappDescriptionData
{
	private const long MICROS = 1000000L;

	public string pid { get; private set; }
	public int shopID { get; private set; }

	public string localizedTitle { get; private set; }
	public string localizedDescription { get; private set; }
	public string currencyCode { get; private set; }

	private string formattedString { get; set; }
	private string amountMicros { get; set; }

	public string customFormattedString { get; private set; }
	public string customAmountMicros { get; private set; }

	public double dAmount { get; private set; }

	public InappDescriptionData(
		string _pid,

		string _forattedString, // real price
		string _localizedTitle,
		string _localizedDescription,
		string _currencyCode,
		string _amountMicros
		)
	{
		this.pid = _pid;
		this.shopID = 0;

		this.formattedString = _forattedString;
		this.localizedTitle = _localizedTitle;
		this.localizedDescription = _localizedDescription;
		this.currencyCode = _currencyCode;
		this.amountMicros = _amountMicros;

		this.customAmountMicros = _amountMicros;
		// A non-numeric amount string makes this throw, while null converts to zero; for example
		// "1200000000" gives a dAmount of 1200.
		Int64 intMicros = Convert.ToInt64 (this.amountMicros);
		this.dAmount = (double)intMicros / (double)MICROS;

		// Only KRW and RUB are scaled: KRW 1200 becomes 1320 with a "₩ " prefix and micros near
		// 1320000000, while RUB is multiplied by 1.18 and gets "p." appended; a null currencyCode
		// throws here.
		if( currencyCode.Equals("KRW") )
		{
			customAmountMicros = (intMicros * 1.1).ToString();   
			this.dAmount = this.dAmount * 1.1;
			string format = Helper_Currency.GetCurrencyFormat( currencyCode );
			string str = string.Format(format, this.dAmount);
			this.customFormattedString = string.Format("₩ {0}", str);
		}
		else if( currencyCode.Equals("RUB") )
		{
			customAmountMicros = (intMicros * 1.18).ToString();
			this.dAmount = this.dAmount * 1.18;
			string format = Helper_Currency.GetCurrencyFormat( currencyCode );
			string str = string.Format(format, this.dAmount);
			this.customFormattedString = string.Format("{0}p.", str);
		}
		else
		{
			this.customFormattedString = Helper_Currency.GetFormattedCurrencyString(currencyCode, this.dAmount);
		}
	
			
		PrintInfo();
	}

	public void PrintInfo()
	{
		Debug.LogFormat("recv inapp desc: \npid='{0}'\ncurrencyCode='{1}'\namountMicros='{2}'\ncustomAmountMicros='{3}'\nformattedString='{4}'\ncustomFormattedString='{5}'",
			pid, currencyCode, amountMicros, customAmountMicros, formattedString, customFormattedString);
	}
		
	public void SetShopID(int _shopID)
	{
		this.shopID = _shopID;
	}

}
