/// <summary>
/// 下载任务数据
/// </summary>
public class DownLoadTaskModel
{
    public bool AdId;
    public int AppNum;
    /// <summary>
    /// Deadline stored as DateTime text; empty means no task is running.
    /// </summary>
    public string dueDataTime = "";
}
