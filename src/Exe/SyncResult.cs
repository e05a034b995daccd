/*
 * Result codes that a sync unit's single-file operation returns to its caller.
 */
namespace CloudBox.Exe
{
    /// <summary>
    /// 同步单元文件操作的结果
    /// </summary>
    public enum SyncResult
    {
        Success,
        Failed,
        Failed_WebChanged,
        FileNotExists,
        FileOccupied
    }
}
