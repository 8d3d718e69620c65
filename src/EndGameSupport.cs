/// <summary>
/// 점검 / 업데이트 등으로 게임을 끝낼 때.
/// </summary>
public static class EndGameSupport
{
	/// <summary>
	/// 점검 안내 후 확인하면 종료.
	/// </summary>
	public static void MaintenanceStart(PatchIssue _issue, ServiceType _service, string _title, string _desc, string _error)
	{
		UnityEngine.Debug.LogWarning(string.Format("Maintenance issue='{0}' service='{1}' error='{2}'", _issue, _service, _error));

		SystemMessageManager.Instance.ShowMessageBox(_desc, _title, _is_ok => GameSupport.GameQuit());
	}
}
