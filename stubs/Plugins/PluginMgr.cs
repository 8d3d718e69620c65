// Stand-in for the platform plugin manager's sign-in accessors (PluginMgr.HiveInstance): they read the account
// signed in through the C2SModule stand-in, empty when no one is signed in.
public static class PluginMgr
{
	public static class HiveInstance
	{
		public static string GetAuthPlatform()
		{
			return C2SModule.UserValue("authType");
		}

		public static string GetToken()
		{
			return C2SModule.UserValue("sessionToken");
		}

		public static string GetUID()
		{
			return C2SModule.UserValue("uid");
		}

		public static string GetPID()
		{
			return C2SModule.UserValue("vid");
		}
	}
}
