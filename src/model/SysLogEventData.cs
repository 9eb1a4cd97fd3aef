namespace MelneBex.model
{
    /// <summary>
    /// One value of a system-log record: its name and its scaled value as text.
    /// </summary>
    public class SysLogEventData
    {
        public string DataName { get; set; }

        public string DataValue { get; set; }
    }
}
