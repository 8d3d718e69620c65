/// <summary>
/// 스토어 가격 표시 (InappDescriptionData).
/// </summary>
public static class Helper_Currency
{
	/// <summary>
	/// string.Format pattern of an amount: no decimals for currencies without minor units (KRW,
	/// JPY), two decimals otherwise.
	/// </summary>
	public static string GetCurrencyFormat(string currencyCode)
	{
		return (currencyCode == "KRW" || currencyCode == "JPY") ? "{0:N0}" : "{0:N2}";
	}

	/// <summary>
	/// The amount after its currency code, e.g. "USD 4.99".
	/// </summary>
	public static string GetFormattedCurrencyString(string currencyCode, double amount)
	{
		return currencyCode + " " + string.Format(GetCurrencyFormat(currencyCode), amount);
	}
}
