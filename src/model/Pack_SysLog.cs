using System.Collections.Generic;

namespace MelneBex.model
{
    /// <summary>
    /// One system-log record (reply 0x13).
    /// </summary>
    public class Pack_SysLog
    {
        /// <summary>
        /// Record number, counted from 0.
        /// </summary>
        public ushort iNo { get; set; }

        /// <summary>
        /// Board run time of the event in milliseconds.
        /// </summary>
        public uint All_Timer_ms { get; set; }

        /// <summary>
        /// Event name (column 1 of AntDict.SyslogEventType).
        /// </summary>
        public string EventType { get; set; }

        public List<SysLogEventData> ListEventData { get; set; } = new List<SysLogEventData>();
    }
}
