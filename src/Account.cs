using System.Collections.Generic;

/// <summary>
/// Progress flags of the logged-in account, filled by AccountMgr from the login reply.
/// </summary>
public static class Account
{
	// 완료한 튜토리얼 번호
	public static readonly List<int> TUTORIAL = new List<int>();
}
