namespace Renvenor.BRAVEBEX.Common
{
    /// <summary>
    /// The area of work an ops log entry belongs to.
    /// </summary>
    public enum OpslogCategory
    {
        Administrative = 1
    }

    /// <summary>
    /// The kind of object an ops log entry is about.
    /// </summary>
    public enum OpsLogObjectType
    {
        BackupSoftwareConfiguration = 1
    }

    /// <summary>
    /// How much an ops log entry matters.
    /// </summary>
    public enum OpsLogLevel
    {
        Low = 1,
        High = 3
    }
}
