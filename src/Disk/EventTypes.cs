namespace CloudBox.Disk
{
    /// <summary>
    /// 本地监控事件的类别
    /// </summary>
    public enum EventType
    {
        NOOP,
        FILE_CHANGE,
        DIR_CHANGE
    }

    /// <summary>
    /// 云端推送的变化类别
    /// </summary>
    public enum DownEventType
    {
        Null,
        Created,
        Changed,
        Deleted,
        Renamed,
        Moved,
        SyncAnAbsPath
    }

    /// <summary>
    /// 磁盘监控器的基类
    /// </summary>
    public abstract class DiskWatcher
    {
    }
}
