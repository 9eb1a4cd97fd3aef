using System;
using System.Collections.Generic;
using System.Text;
using MelneBex;

namespace BoardStandIn
{
    /// <summary>
    /// Stands in for the battery board (no board is attached here): answers each frame the
    /// program sends, as the class comment of MelneBex.Helper lays them out,
    /// building every answer with Helper.WriteData. It keeps the parameter store, the cellular
    /// settings store, the access level, the system log, the pack and a firmware upgrade in
    /// progress.
    /// Access: parameter and cellular writes and commands need level 1 (the passwords at
    /// 330..373 level 3); a login (function 0x23 at 330/338/346/354/362: InitConnected, the 验证
    /// and 授权 buttons) with the right password sets the level, a wrong one answers 0x05. A
    /// password is changed by a parameter write (0x22) at its address (btn_Lv1AuthPwd1_write_Click ...).
    /// Results: 0x00 ok, 0x0A for writes to the pack block 152..297 and for presets (they take
    /// effect once saved with action 7), 0x01 level too low, 0x02/0x03 out of range, 0x04 bad
    /// address or action, 0x05 wrong password. A log read past the last record answers an empty
    /// 0x13 frame.
    /// </summary>
    public class Board
    {
        private static readonly byte[] BoardId = { 77, 66, 88, 1, 36, 3, 21, 0, 18, 52, 86, 120 };

        private static readonly byte[] SystemId = { 2, 0, 24, 4, 32, 1, 0, 0, 0, 0, 1, 1 };

        private readonly ParameterStore store = new ParameterStore();

        private readonly SystemLog log = new SystemLog();

        private readonly byte[] cellular = new byte[512];

        private readonly Pack pack;

        private int level;

        private int upgradeType;

        private byte[] upgradeHeader;

        private int upgradeBlock;

        private long upgradeLength;

        private long upgradeSum;

        private long receivedLength;

        private long receivedSum;

        public Board()
        {
            pack = new Pack(store, log);
            string[,] texts =
            {
                { "0", "DTU20240001" }, { "34", "ota.bms-server.example" }, { "66", "gps" }, { "74", "gps123" },
                { "84", "gprs_app.bin" }, { "116", "ota.bms-server.example" }, { "148", "bms" }, { "156", "bms123" },
                { "166", "bms_app.bin" }, { "198", "data.bms-server.example" }, { "230", "rec" }, { "238", "rec123" },
                { "250", "iot.bms-server.example" },
            };
            for (int i = 0; i < texts.GetLength(0); i++)
            {
                Encoding.ASCII.GetBytes(texts[i, 1], 0, texts[i, 1].Length, cellular, int.Parse(texts[i, 0]));
            }
            int[,] words = { { 32, 9600 }, { 82, 8001 }, { 164, 8002 }, { 246, 8003 }, { 248, 1 }, { 282, 10000 } };
            for (int i = 0; i < words.GetLength(0); i++)
            {
                cellular[words[i, 0]] = (byte)words[i, 1];
                cellular[words[i, 0] + 1] = (byte)(words[i, 1] >> 8);
            }
        }

        /// <summary>
        /// True when the function is a read request, whose frame carries no data bytes.
        /// </summary>
        public static bool IsRead(int function)
        {
            return function >= 0x01 && function <= 0x07;
        }

        /// <summary>
        /// The frames answering one frame from the program (none for a frame it ignores).
        /// </summary>
        public List<byte[]> Handle(byte[] frame)
        {
            var replies = new List<byte[]>();
            int function = frame[2];
            int address = frame[3] | (frame[4] << 8);
            int len = frame[5];
            pack.Update();
            switch (function)
            {
                case 0x01:
                    replies.Add(Helper.WriteData(0, 190, 0x11, pack.LiveData()));
                    break;
                case 0x02:
                    if (!store.InRange(address, len))
                    {
                        replies.Add(Result(4, address, 0));
                        break;
                    }
                    replies.Add(Helper.WriteData(address, len, 0x12, store.Read(address, len)));
                    break;
                case 0x03:
                    byte[] record = log.Record(address) ?? new byte[0];
                    replies.Add(Helper.WriteData(address, record.Length, 0x13, record));
                    break;
                case 0x04:
                    byte[] id = address == 0 ? BoardId : address == 4096 ? SystemId : null;
                    replies.Add(id == null ? Result(4, address, 0) : Helper.WriteData(address, id.Length, 0x14, id));
                    break;
                case 0x05:
                    replies.Add(Helper.WriteData(0, 40, 0x15, pack.StatisticsData()));
                    break;
                case 0x06:
                    replies.Add(Helper.WriteData(0, 96, 0x16, pack.GprsInfo()));
                    break;
                case 0x07:
                    if (address + len > cellular.Length)
                    {
                        replies.Add(Result(4, address, 0));
                        break;
                    }
                    replies.Add(Helper.WriteData(address, len, 0x17, Slice(cellular, address, len)));
                    break;
                case 0x22:
                    WriteParameters(frame, address, len, replies);
                    break;
                case 0x23:
                    CheckPassword(frame, address, len, replies);
                    break;
                case 0x26:
                    if (address + len > cellular.Length)
                    {
                        replies.Add(Result(4, address, 0));
                    }
                    else if (level < 1)
                    {
                        replies.Add(Result(1, address, 1));
                    }
                    else
                    {
                        Array.Copy(frame, 6, cellular, address, len);
                        replies.Add(Helper.WriteData(address, len, 0x46, Slice(cellular, address, len)));
                        replies.Add(Result(0, address, 0));
                    }
                    break;
                case 0x51:
                case 0x53:
                    Command(frame, function, address, len, replies);
                    break;
                case 0x62:
                case 0x64:
                case 0x65:
                    Block(frame, function, address, len, replies);
                    break;
            }
            return replies;
        }

        private void WriteParameters(byte[] frame, int address, int len, List<byte[]> replies)
        {
            int wordAddress;
            int limit;
            if (!store.InRange(address, len))
            {
                replies.Add(Result(4, address, 0));
                return;
            }
            if (level < ParameterStore.RequiredLevel(address, len))
            {
                replies.Add(Result(1, address, ParameterStore.RequiredLevel(address, len)));
                return;
            }
            int code = store.CheckRange(address, frame, 6, len, out wordAddress, out limit);
            if (code != 0)
            {
                replies.Add(Result(code, wordAddress, limit));
                return;
            }
            store.Write(address, frame, 6, len);
            replies.Add(Helper.WriteData(address, len, 0x42, store.Read(address, len)));
            replies.Add(Result(ParameterStore.NeedsSaving(address, len) ? 0x0A : 0, address, 0));
        }

        private void CheckPassword(byte[] frame, int address, int len, List<byte[]> replies)
        {
            int asked = ParameterStore.PasswordLevel(address);
            if (asked == 0)
            {
                replies.Add(Result(4, address, 0));
            }
            else if (store.PasswordMatches(asked, frame, 6, len))
            {
                level = asked;
                replies.Add(Helper.WriteData(0, 2, 0x43, new byte[] { (byte)level, 0 }));
            }
            else
            {
                replies.Add(Result(5, address, 0));
            }
        }

        private void Command(byte[] frame, int function, int action, int len, List<byte[]> replies)
        {
            if (level < 1)
            {
                replies.Add(Result(1, action, 1));
                return;
            }
            if ((action == 10 || (action == 43 && function == 0x51)) && len == 24)
            {
                StartUpgrade(frame, function == 0x53 ? 0x64 : action == 43 ? 0x65 : 0x62, replies);
                return;
            }
            int code = 0;
            if (function == 0x53)
            {
                code = 4;
            }
            else if (action == 7)
            {
                store.Save();
            }
            else if (action == 12 || action == 42)
            {
                store.FactoryReset();
            }
            else if (action >= 38 && action <= 40)
            {
                store.LoadPreset(action - 38);
                code = 0x0A;
            }
            else if (action == 9)
            {
                store.Reload();
                pack.Act(action);
            }
            else if (action == 15)
            {
                log.Clear();
            }
            else if (action != 8 && (action < 28 || action > 31) && !pack.Act(action))
            {
                code = 4;
            }
            replies.Add(Result(code, action, 0));
        }

        /// <summary>
        /// Header: 8 version bytes, 8 zero bytes, u32 file length, u32 byte sum. The board then
        /// asks for block 1; the header of the upgrade in progress again asks for the block due.
        /// </summary>
        private void StartUpgrade(byte[] frame, int requestType, List<byte[]> replies)
        {
            byte[] header = Slice(frame, 6, 24);
            if (upgradeType == requestType && Convert.ToBase64String(header) == Convert.ToBase64String(upgradeHeader))
            {
                replies.Add(Helper.WriteData(upgradeBlock, 0, upgradeType, null));
                return;
            }
            upgradeType = requestType;
            upgradeHeader = header;
            upgradeLength = BitConverter.ToUInt32(header, 16);
            upgradeSum = BitConverter.ToUInt32(header, 20);
            upgradeBlock = 1;
            receivedLength = 0;
            receivedSum = 0;
            replies.Add(Helper.WriteData(upgradeBlock, 0, upgradeType, null));
        }

        private void Block(byte[] frame, int function, int block, int len, List<byte[]> replies)
        {
            if (function != upgradeType || block != upgradeBlock)
            {
                return;
            }
            for (int i = 0; i < len; i++)
            {
                receivedSum += frame[6 + i];
            }
            receivedLength += len;
            if (len > 0 && receivedLength < upgradeLength)
            {
                upgradeBlock++;
                replies.Add(Helper.WriteData(upgradeBlock, 0, upgradeType, null));
                return;
            }
            bool ok = receivedLength == upgradeLength && receivedSum == upgradeSum;
            if (ok && upgradeType == 0x62)
            {
                pack.Event(78);
            }
            replies.Add(Result(upgradeType == 0x64 ? (ok ? 7 : 9) : (ok ? 6 : 8), upgradeBlock, 0));
            upgradeType = 0;
        }

        /// <summary>
        /// Result frame 0x61: code at [3], data = parameter address u16, limit u16.
        /// </summary>
        private static byte[] Result(int code, int address, int limit)
        {
            return Helper.WriteData(code, 4, 0x61, new byte[] { (byte)address, (byte)(address >> 8), (byte)limit, (byte)(limit >> 8) });
        }

        private static byte[] Slice(byte[] source, int offset, int count)
        {
            byte[] data = new byte[count];
            Array.Copy(source, offset, data, 0, count);
            return data;
        }
    }
}
