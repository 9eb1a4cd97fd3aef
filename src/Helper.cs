using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Text;
using MelneBex.model;

namespace MelneBex
{
    /// <summary>
    /// Builds the frames sent to the board and reads the settings of App.config.
    /// Frame layout, both directions (requests, writes and every reply):
    ///   [0]=0x7E [1]=0xA1 [2]=function or reply type [3]=address low [4]=address high
    ///   [5]=len, the count of data bytes  [6..6+len-1]=data
    ///   then the CRC-16 (MODBUS: init 0xFFFF, reflected polynomial 0xA001) of bytes 1 to the end of
    ///   the data, high byte first, then the trailer 0xAA 0x55. A frame is 10 + len bytes long.
    /// A read request carries no data: len is the count of bytes asked for. The board answers with
    /// the function plus 0x10 (0x11 live data, 0x12 parameters, 0x13 system log, 0x14 ID, 0x15 pack
    /// statistics, 0x16 cellular information, 0x17 cellular settings). A parameter write (0x22) is
    /// echoed as 0x42, a cellular settings write (0x26) as 0x46, a right password (0x23) is answered
    /// with the access-level notice 0x43 (level, u16 at [6..7]). Every write and command ends with a
    /// result frame 0x61: result code at [3], len 4, parameter address u16 at [6..7], limit u16 at
    /// [8..9] (codes as AntDict.ErrorType). In the firmware upgrade the board asks for block N with
    /// 0x62/0x64/0x65 at address N, and the block is written back with the same type.
    /// Values inside data are little-endian.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// The values UpdateAppConfig saved in this run. Mono's ConfigurationManager does not read
        /// appSettings again after RefreshSection, so GetAppConfig takes these first.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> savedAppConfig = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// CRC-16/MODBUS of count bytes of buffer from start.
        /// </summary>
        public static ushort CheckCrc16(byte[] buffer, int start, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = start; i < start + count; i++)
            {
                crc ^= buffer[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return crc;
        }

        /// <summary>
        /// Request frame: read length bytes from address with the given function.
        /// </summary>
        public static byte[] ReadData(int address, int length, int function)
        {
            return BuildFrame(address, length, function, null, 0);
        }

        /// <summary>
        /// Write frame: the first length bytes of data (zero-padded when data is shorter or null).
        /// </summary>
        public static byte[] WriteData(int address, int length, int function, byte[] data)
        {
            return BuildFrame(address, length, function, data, length);
        }

        private static byte[] BuildFrame(int address, int length, int function, byte[] data, int dataCount)
        {
            byte[] frame = new byte[10 + dataCount];
            frame[0] = 0x7E;
            frame[1] = 0xA1;
            frame[2] = (byte)function;
            frame[3] = (byte)address;
            frame[4] = (byte)(address >> 8);
            frame[5] = (byte)length;
            if (data != null)
            {
                Array.Copy(data, 0, frame, 6, Math.Min(dataCount, data.Length));
            }
            ushort crc = CheckCrc16(frame, 1, 5 + dataCount);
            frame[6 + dataCount] = (byte)(crc >> 8);
            frame[7 + dataCount] = (byte)crc;
            frame[8 + dataCount] = 0xAA;
            frame[9 + dataCount] = 0x55;
            return frame;
        }

        /// <summary>
        /// The ASCII bytes of text, cut or padded on the right with padByte to exactly width bytes.
        /// </summary>
        public static byte[] StringPadRight(string text, int width, int padByte)
        {
            byte[] result = new byte[width];
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            for (int i = 0; i < width; i++)
            {
                result[i] = i < bytes.Length ? bytes[i] : (byte)padByte;
            }
            return result;
        }

        /// <summary>
        /// The ASCII text of bytes up to the first NUL byte (all of it when there is none).
        /// </summary>
        public static string ASCIITochar(byte[] bytes)
        {
            int count = Array.IndexOf(bytes, (byte)0);
            if (count < 0)
            {
                count = bytes.Length;
            }
            return Encoding.ASCII.GetString(bytes, 0, count);
        }

        /// <summary>
        /// text without one leading prefix: ".1.2.3" with "." gives "1.2.3". Other text is returned as it is.
        /// </summary>
        public static string GetRemovePrefixString(string text, string prefix)
        {
            if (text.StartsWith(prefix, StringComparison.Ordinal))
            {
                return text.Substring(prefix.Length);
            }
            return text;
        }

        /// <summary>
        /// A run time in milliseconds as hours, minutes and seconds, e.g. 43530000 gives "12h05m30s".
        /// </summary>
        public static string SecondToHour(uint ms)
        {
            return FormatDuration(ms / 1000);
        }

        /// <summary>
        /// A 32-bit count of seconds as hours, minutes and seconds, e.g. 43530 gives "12h05m30s".
        /// </summary>
        public static string SecondToU32Hour(uint seconds)
        {
            return FormatDuration(seconds);
        }

        /// <summary>
        /// A 16-bit count of seconds as hours, minutes and seconds, e.g. 3661 gives "1h01m01s".
        /// </summary>
        public static string SecondToU16Hour(ushort seconds)
        {
            return FormatDuration(seconds);
        }

        private static string FormatDuration(uint seconds)
        {
            return (seconds / 3600).ToString() + "h" + (seconds / 60 % 60).ToString("00") + "m" + (seconds % 60).ToString("00") + "s";
        }

        /// <summary>
        /// The pack statistics reply (0x15): 20 u16 counters from byte 6, in the order of the
        /// properties of Pack_ProtectInfo. Pack_ID is left empty; the caller fills it from the
        /// parameter store.
        /// </summary>
        public static Pack_ProtectInfo Pack_ProtectInfo(byte[] frame)
        {
            Pack_ProtectInfo info = new Pack_ProtectInfo();
            info.CELL_OV_ProtectNum = ReadU16(frame, 6);
            info.CH_OC_ProtectNum = ReadU16(frame, 8);
            info.PACK_OV_ProtectNum = ReadU16(frame, 10);
            info.DIS_OC_ProtectNum = ReadU16(frame, 12);
            info.CELL_UV_ProtectNum = ReadU16(frame, 14);
            info.ShortCircuitProtectNum = ReadU16(frame, 16);
            info.PACK_UV_ProtectNum = ReadU16(frame, 18);
            info.CELL_Voltaget_Difference_ProtecNum = ReadU16(frame, 20);
            info.Pack_CH_NUM = ReadU16(frame, 22);
            info.Pack_Cyc_NUM = ReadU16(frame, 24);
            info.Pack_CH_OT_ProtectNum = ReadU16(frame, 26);
            info.OFF_MinVoltage_NUM = ReadU16(frame, 28);
            info.Pack_DIS_OT_RecoverNum = ReadU16(frame, 30);
            info.Current_Error_NUM = ReadU16(frame, 32);
            info.Pack_Power_OT_ProtectNum = ReadU16(frame, 34);
            info.ManualReset_NUM = ReadU16(frame, 36);
            info.Pack_CH_UT_ProtectNum = ReadU16(frame, 38);
            info.DogReset_NUM = ReadU16(frame, 40);
            info.Pack_DIS_UT_ProtectNum = ReadU16(frame, 42);
            info.AbnormalReset = ReadU16(frame, 44);
            return info;
        }

        /// <summary>
        /// Every system-log record in the data of a 0x13 reply; an empty list for any other type.
        /// A record: u16 number, u32 run time in ms, u8 event type (row of AntDict.SyslogEventType),
        /// a reserved byte, a u32 item mask (bit k = row k of AntDict.SyslogDataItem), then one s32
        /// per set bit in ascending k. Records follow each other; a cut-off record at the end is dropped.
        /// </summary>
        public static List<Pack_SysLog> GetPack_SysLog(byte[] frame)
        {
            List<Pack_SysLog> list = new List<Pack_SysLog>();
            if (frame == null || frame.Length < 6 || frame[2] != 0x13)
            {
                return list;
            }
            int end = Math.Min(6 + frame[5], frame.Length);
            int pos = 6;
            while (pos + 12 <= end)
            {
                uint mask = ReadU32(frame, pos + 8);
                int count = 0;
                for (int k = 0; k < 32; k++)
                {
                    if (((mask >> k) & 1) == 1)
                    {
                        count++;
                    }
                }
                if (pos + 12 + 4 * count > end)
                {
                    break;
                }
                Pack_SysLog record = new Pack_SysLog();
                record.iNo = ReadU16(frame, pos);
                record.All_Timer_ms = ReadU32(frame, pos + 2);
                int eventType = frame[pos + 6];
                record.EventType = eventType < AntDict.SyslogEventType.GetLength(0) ? AntDict.SyslogEventType[eventType, 1] : eventType.ToString();
                int valuePos = pos + 12;
                for (int k = 0; k < 32; k++)
                {
                    if (((mask >> k) & 1) == 1)
                    {
                        int raw = (int)ReadU32(frame, valuePos);
                        valuePos += 4;
                        SysLogEventData item = new SysLogEventData();
                        string scaleText = AntDict.SyslogDataItem[k, 0, 2];
                        int scale = int.Parse(scaleText);
                        item.DataName = AntDict.SyslogDataItem[k, 0, 1];
                        item.DataValue = ((decimal)raw / scale).ToString("F" + (scaleText.Length - 1), CultureInfo.InvariantCulture);
                        record.ListEventData.Add(item);
                    }
                }
                list.Add(record);
                pos = valuePos;
            }
            return list;
        }

        /// <summary>
        /// The first system-log record of a 0x13 reply, null when there is none.
        /// </summary>
        public static Pack_SysLog SyslogUpload_GetOneRecord(byte[] frame)
        {
            List<Pack_SysLog> list = GetPack_SysLog(frame);
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// The live-data reply (0x11, 190 data bytes) as a RegisterData; null for another type or a
        /// shorter frame. Voltage_Cell_Value holds PACK_Cell_Num cells (at most 32), Temperature_Value
        /// the sensor count of byte 42 (at most 8).
        /// </summary>
        public static RegisterData GetRegisterData(byte[] frame)
        {
            if (frame == null || frame.Length < 6 + 190 || frame[2] != 0x11 || frame[5] < 190)
            {
                return null;
            }
            const int d = 6;
            RegisterData rg = new RegisterData();
            rg.Voltage_Pack = ReadU16(frame, d + 0);
            rg.Current_Value = (short)ReadU16(frame, d + 2);
            rg.Pack_SOC = frame[d + 4];
            rg.SystemState = frame[d + 5];
            rg.CH_MOS_State = frame[d + 6];
            rg.DIS_MOS_State = frame[d + 7];
            rg.Balance_State = frame[d + 8];
            rg.PACK_Cell_Num = Math.Min((int)frame[d + 9], 32);
            rg.PackCellType = ReadU16(frame, d + 10);
            rg.Pack_All_AH = ReadU32(frame, d + 12);
            rg.Pack_Remain_AH = ReadU32(frame, d + 16);
            rg.Pack_Physics_AH = ReadU32(frame, d + 20);
            rg.Pack_Power = (int)ReadU32(frame, d + 24);
            rg.Voltage_Cell_Max_Value = ReadU16(frame, d + 28);
            rg.Voltage_Cell_Min_Value = ReadU16(frame, d + 30);
            rg.Voltage_Cell_Average_Value = ReadU16(frame, d + 32);
            rg.Voltage_Cell_Difference = ReadU16(frame, d + 34);
            rg.Voltage_Cell_Max_Pos = frame[d + 36];
            rg.Voltage_Cell_Min_Pos = frame[d + 37];
            rg.Temperature_MOS = (short)ReadU16(frame, d + 38);
            rg.Temperature_Balance = (short)ReadU16(frame, d + 40);
            rg.Temperature_Value = new short[Math.Min((int)frame[d + 42], 8)];
            for (int i = 0; i < rg.Temperature_Value.Length; i++)
            {
                rg.Temperature_Value[i] = (short)ReadU16(frame, d + 44 + 2 * i);
            }
            rg.Voltage_DS_Value = ReadU16(frame, d + 60);
            rg.Voltage_DIS_MOS_Value = ReadU16(frame, d + 62);
            rg.Voltage_CH_MOS_Value = ReadU16(frame, d + 64);
            rg.Balance_State_Bit = ReadU32(frame, d + 66);
            rg.ProtectMack_Bit = ReadU32(frame, d + 70) | ((ulong)ReadU32(frame, d + 74) << 32);
            rg.WarningMack_Bit = ReadU32(frame, d + 78) | ((ulong)ReadU32(frame, d + 82) << 32);
            rg.All_Timer_ms = ReadU32(frame, d + 86);
            rg.All_DisTimer_s = ReadU32(frame, d + 90);
            rg.All_ChTimer_s = ReadU32(frame, d + 94);
            rg.Pack_All_DisAH = ReadU32(frame, d + 98);
            rg.Pack_All_ChAH = ReadU32(frame, d + 102);
            rg.CHG_duration = ReadU32(frame, d + 106);
            rg.CHG_interval = ReadU32(frame, d + 110);
            rg.CT_remaining = ReadU16(frame, d + 114);
            rg.RT_discharge = ReadU16(frame, d + 116);
            rg.Voltage_Cell_Value = new ushort[rg.PACK_Cell_Num];
            for (int i = 0; i < rg.Voltage_Cell_Value.Length; i++)
            {
                rg.Voltage_Cell_Value[i] = ReadU16(frame, d + 118 + 2 * i);
            }
            return rg;
        }

        private static ushort ReadU16(byte[] buffer, int index)
        {
            return (ushort)(buffer[index] | (buffer[index + 1] << 8));
        }

        private static uint ReadU32(byte[] buffer, int index)
        {
            return (uint)(buffer[index] | (buffer[index + 1] << 8) | (buffer[index + 2] << 16) | (buffer[index + 3] << 24));
        }

        /// <summary>
        /// The value of key in the appSettings of the exe's App.config, "" when it is missing.
        /// </summary>
        public static string GetAppConfig(string key)
        {
            string value;
            if (savedAppConfig.TryGetValue(key, out value))
            {
                return value;
            }
            return ConfigurationManager.AppSettings[key] ?? "";
        }

        /// <summary>
        /// Sets key to value in the appSettings of the exe's App.config and saves the file.
        /// </summary>
        public static void UpdateAppConfig(string key, string value)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if (config.AppSettings.Settings[key] == null)
            {
                config.AppSettings.Settings.Add(key, value);
            }
            else
            {
                config.AppSettings.Settings[key].Value = value;
            }
            config.Save(ConfigurationSaveMode.Modified);
            savedAppConfig[key] = value;
            ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
