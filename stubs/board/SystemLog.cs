using System;
using System.Collections.Generic;

namespace BoardStandIn
{
    /// <summary>
    /// Stands in for the battery board (no board is attached here): its system log. Each record is
    /// laid out as Helper.GetPack_SysLog reads it: u16 number, u32 run time (ms), u8 event type (row of
    /// AntDict.SyslogEventType), u8 reserved, u32 item mask (bit k = row k of
    /// AntDict.SyslogDataItem), then one s32 per present item in ascending k.
    /// </summary>
    public class SystemLog
    {
        private readonly List<byte[]> records = new List<byte[]>();

        /// <summary>
        /// Appends a record; items[k] is the raw value of item k, null when absent.
        /// </summary>
        public void Add(int eventType, uint runMs, int?[] items)
        {
            var record = new List<byte>();
            uint mask = 0;
            record.AddRange(BitConverter.GetBytes((ushort)records.Count));
            record.AddRange(BitConverter.GetBytes(runMs));
            record.Add((byte)eventType);
            record.Add(0);
            for (int k = 0; k < items.Length; k++)
            {
                if (items[k].HasValue)
                {
                    mask |= 1u << k;
                }
            }
            record.AddRange(BitConverter.GetBytes(mask));
            foreach (int? item in items)
            {
                if (item.HasValue)
                {
                    record.AddRange(BitConverter.GetBytes(item.Value));
                }
            }
            records.Add(record.ToArray());
        }

        /// <summary>
        /// The record with the number given, null past the last one.
        /// </summary>
        public byte[] Record(int number)
        {
            return number < records.Count ? records[number] : null;
        }

        public void Clear()
        {
            records.Clear();
        }
    }
}
