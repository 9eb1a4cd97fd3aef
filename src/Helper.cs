using System;
using System.Collections.Concurrent;
using System.Configuration;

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
