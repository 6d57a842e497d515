using UnityEngine;

/// <summary>
/// The level reports for the publisher's analytics, each with the seconds played so far.
/// </summary>
public class ReportWithTime : Singleton<ReportWithTime>
{
    public void SendReportLevelWin()
    {
        Debug.Log($"report level_win: level {PlayerData.Instance.level.Value + 1}, time {Time.time:0}s");
    }
}
