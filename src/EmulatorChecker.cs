/*
 * Guesses whether the game runs inside an Android emulator by matching lower-cased fragments of
 * the device model, graphics vendor and graphics device name against fixed patterns. Check hands
 * its out flag to Check_Impl, which normalizes the three strings, asks GetEmulatorName for the
 * first matching emulator label and returns a comma-joined log line. The checks are tried in a
 * fixed order and the first hit wins.
 */
using UnityEngine;

public class EmulatorChecker {

	// **********************************************************************
	// public
	// **********************************************************************

	public static string Check(out bool useEmul) {
		useEmul = false;
		string logStr = Check_Impl( out useEmul );

		return logStr;
	}

	// **********************************************************************
	// private Implement
	// **********************************************************************

	// 에뮬레이터 검사
	private static string Check_Impl(out bool useEmul) {
		useEmul = false;

		string dModel		= SystemInfo.deviceModel;
		string dVendor		= SystemInfo.graphicsDeviceVendor;
		string dName		= SystemInfo.graphicsDeviceName;

		// Null or empty values become empty strings so the Contains calls below cannot throw, and
		// lower-casing lets every pattern match regardless of case.
		dModel = string.IsNullOrEmpty(dModel) ? string.Empty : dModel.ToLower();
		dVendor = string.IsNullOrEmpty(dVendor) ? string.Empty : dVendor.ToLower();
		dName = string.IsNullOrEmpty(dName) ? string.Empty : dName.ToLower();

		string emulatorName = GetEmulatorName(dModel, dVendor, dName);

		if( ! string.IsNullOrEmpty(emulatorName) ) {
			useEmul = true;
		}

		// Example: model "samsung x", vendor "bluestacks" and name "gpu" give "BlueStacks,samsung
		// x,bluestacks,gpu"; with no match the line starts with an empty field.
		string logStr = string.Format("{0},{1},{2},{3}", emulatorName, dModel, dVendor, dName );

		return logStr;
	}

	private static string GetEmulatorName(string dModel, string dVendor, string dName) {
		if( IsBlueStacks(dModel, dVendor, dName) ) {
			return "BlueStacks";
		} else if( IsBlueStacks2(dModel, dVendor, dName) ) {
			return "BlueStacks2";
		} else if( IsNox_3_0(dModel, dVendor, dName) ) {
			return "Nox 3.0";
		} else if( IsAndyroid(dModel, dVendor, dName) ) {
			return "Andyroid";
		} else if (Genymotion(dModel, dVendor, dName) ) {
			return "Genymotion";
		}
		return string.Empty;
	}

	private static bool IsBlueStacks(string dModel, string dVendor, string dName) {
		if( dModel.Contains("samsung") ) {
			if( dVendor.Contains("bluestacks") || dName.Contains("bluestacks") ) {
				return true;
			}
		}
		return false;
	}
	
	private static bool IsBlueStacks2(string dModel, string dVendor, string dName) {
		if( dModel.Contains("samsung") && dVendor.Contains("imagination") && dName.Contains("imagination") ) {
			return true;
		}
		return false;
	}

	private static bool IsNox_3_0(string dModel, string dVendor, string dName) {
		if( dModel.Contains("samsung") ) {
			if( dVendor.Contains("google") || dName.Contains("opengl") ) {
				return true;
			}
		}
		return false;
	}

	private static bool IsAndyroid(string dModel, string dVendor, string dName) {
		if( dModel.Contains("andy os inc") ) {
			if( dVendor.Contains("imagination") || dName.Contains("powervr") ) {
				return true;
			}
		}
		return false;
	}

	private static bool Genymotion(string dModel, string dVendor, string dName) {
		if( dModel.Contains("genymotion") ) {
			if( dVendor.Contains("google") || dName.Contains("powervr") ) {
				return true;
			}
		}
		return false;
	}
}
