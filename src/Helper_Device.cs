/*
 * Maps the hardware identifier from Unity's SystemInfo.deviceModel to a readable model name
 * through one fixed switch, and returns string.Empty for any identifier it does not list. The
 * public constants are the only names it can return, so callers can compare its result against
 * them.
 */
using UnityEngine;

public class Helper_Device
{
	/// <summary>
	/// Each constant is one possible result of GetIOSModelName, and several identifiers can share
	/// one constant.
	/// </summary>
	public const string iPod_Touch_5 = "iPod Touch 5";

	public const string iPod_Touch_6 = "iPod Touch 6";

	public const string iPhone_4 = "iPhone 4";

	public const string iPhone_4s = "iPhone 4s";

	public const string iPhone_5 = "iPhone 5";

	public const string iPhone_5c = "iPhone 5c";

	public const string iPhone_5s = "iPhone 5s";

	public const string iPhone_6 = "iPhone 6";

	public const string iPhone_6_plus = "iPhone 6 Plus";

	public const string iPhone_6s = "iPhone 6s";

	public const string iPhone_6s_plus = "iPhone 6s Plus";

	public const string iPad_2 = "iPad 2";

	public const string iPad_3 = "iPad 3";

	public const string iPad_4 = "iPad 4";

	public const string iPad_Air = "iPad Air";

	public const string iPad_Air_2 = "iPad Air 2";

	public const string iPad_Mini = "iPad Mini";

	public const string iPad_Mini_2 = "iPad Mini 2";

	public const string iPad_Mini_3 = "iPad Mini 3";

	public const string iPad_Mini_4 = "iPad Mini 4";

	public const string Apple_TV = "Apple TV";

	private static System.Collections.Generic.Dictionary<string, int> asu;

	public static bool IsLowMemoryModelDevice()
	{
		string text = Helper_Device.GetIOSModelName();
		// The answer is false for every model, whatever name the lookup returned.
		return false;
	}

	public static string GetIOSModelName()
	{
		// The raw identifier must match a case label exactly, including letter case and the comma.
		string deviceModel = SystemInfo.deviceModel;
		// Hardware variants of one model share a name. For example, the three iPhone3,x labels all
		// give iPhone_4, while the iPad2 family splits: 2,1 to 2,4 give iPad_2 and 2,5 to 2,7 give
		// iPad_Mini.
		switch (deviceModel)
		{
		case "iPod5,1":
			return Helper_Device.iPod_Touch_5;
		case "iPod7,1":
			return Helper_Device.iPod_Touch_6;
		case "iPhone3,1":
		case "iPhone3,2":
		case "iPhone3,3":
			return Helper_Device.iPhone_4;
		case "iPhone4,1":
			return Helper_Device.iPhone_4s;
		case "iPhone5,1":
		case "iPhone5,2":
			return Helper_Device.iPhone_5;
		case "iPhone5,3":
		case "iPhone5,4":
			return Helper_Device.iPhone_5c;
		case "iPhone6,1":
		case "iPhone6,2":
			return Helper_Device.iPhone_5s;
		case "iPhone7,1":
			return Helper_Device.iPhone_6_plus;
		case "iPhone7,2":
			return Helper_Device.iPhone_6;
		case "iPhone8,1":
			return Helper_Device.iPhone_6s;
		case "iPhone8,2":
			return Helper_Device.iPhone_6s_plus;
		case "iPad2,1":
		case "iPad2,2":
		case "iPad2,3":
		case "iPad2,4":
			return Helper_Device.iPad_2;
		case "iPad3,1":
		case "iPad3,2":
		case "iPad3,3":
			return Helper_Device.iPad_3;
		case "iPad3,4":
		case "iPad3,5":
		case "iPad3,6":
			return Helper_Device.iPad_4;
		case "iPad4,1":
		case "iPad4,2":
		case "iPad4,3":
			return Helper_Device.iPad_Air;
		case "iPad5,3":
		case "iPad5,4":
			return Helper_Device.iPad_Air_2;
		case "iPad2,5":
		case "iPad2,6":
		case "iPad2,7":
			return Helper_Device.iPad_Mini;
		case "iPad4,4":
		case "iPad4,5":
		case "iPad4,6":
			return Helper_Device.iPad_Mini_2;
		case "iPad4,7":
		case "iPad4,8":
		case "iPad4,9":
			return Helper_Device.iPad_Mini_3;
		case "iPad5,1":
		case "iPad5,2":
			return Helper_Device.iPad_Mini_4;
		case "AppleTV5,3":
			return Helper_Device.Apple_TV;
		}
		// Any unlisted identifier ends here as an empty string rather than null, including a newer
		// model or another platform's device string.
		return string.Empty;
	}
}
