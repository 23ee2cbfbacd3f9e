namespace WorkTix.Common
{
    /// <summary>
    /// Log levels in rising order; DebugLog writes an entry when its level is at or above the
    /// minimum.
    /// </summary>
    public enum LOG_LEVEL
    {
        TRACE,
        DEBUG,
        INFO,
        WARN,
        ERROR,
        FATAL
    }

    public enum PROJECT_STATUS
    {
        Active = 1,
        Archived = 2
    }

    /// <summary>
    /// In the order of Format.BILLABLE_RATE_TYPE_FRIENDLY.
    /// </summary>
    public enum BILLABLE_RATE_TYPE
    {
        PerHour = 0,
        PerLogEntry = 1
    }

    public enum WINDOWS_CAPTION_LOG
    {
        Complete = 1
    }
}
