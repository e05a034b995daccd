/*
 * Sync commands, upstream or downstream, expose the local path they affect.
 */
namespace CloudBox.Context
{
    /// <summary>
    /// 同步命令：上行与下行命令的共同接口
    /// </summary>
    public interface ICommand
    {
        string SyncFilePath { get; }
    }
}
