using System;
using System.Text;

namespace BoardStandIn
{
    /// <summary>
    /// Stands in for the battery board (no board is attached here): its parameter store, byte
    /// addresses 0 to 1023, words little-endian, laid out as the program's read/write handlers use
    /// it (the parameter pages' Form1 files):
    ///   0..51    voltage protection (cell values in mV, pack values in 0.1 V): 0 cell OV protect,
    ///            2 recover, 4/6 cell OV2, 8/10 pack OV, 12/14 cell UV, 16/18 cell UV2, 20/22 pack
    ///            UV, 24/26 cell difference, 32..50 the matching warnings
    ///   56..99   temperatures (signed, deg C): 56/58 charge high, 60/62 discharge high, 64/66 MOS,
    ///            68/70 charge low, 72/74 discharge low, 80..98 the matching warnings
    ///   104..135 currents (0.1 A) and delays, 132/134 SOC warnings;  136..147 balancing
    ///   152..297 pack: 152 cell type, 154 cell count, 158 cut-off mV, 162 u32 capacity
    ///            (0.000001 Ah), 166 u32 remaining, 174..194 cell mV at SOC 100%..0%,
    ///            198..260 link resistances, 262 pack ID (32 ASCII)
    ///   298..329 system;  330/338/346/354 passwords of levels 1-4 (8 ASCII), 362 level 5 (12)
    ///   378..395 other;  576 activation code;  590..617 ports and checks;  620 hardware version,
    ///   636 software version, 652 unique code (16 ASCII), 668/676 dates (8), 684 Bluetooth name
    ///   (16);  700/702 short-circuit current and delay.
    /// Writes land in the working copy; Save copies it to the saved copy (the board's flash),
    /// which a reset reloads and from which the pack takes its cell count, type and capacity.
    /// </summary>
    public class ParameterStore
    {
        public const int Size = 1024;

        public static readonly string[] DefaultPasswords = { "12345678", "23456789", "34567890", "45678901", "56789012" };

        private static readonly int[] PasswordAddress = { 330, 338, 346, 354, 362 };

        private static readonly int[] PasswordLength = { 8, 8, 8, 8, 12 };

        // address, min, max, signed: the board's range for a handful of well-known parameters.
        private static readonly int[,] Limits =
        {
            { 0, 1500, 4500, 0 },   // cell OV protect (mV)
            { 2, 1500, 4500, 0 },   // cell OV recover
            { 8, 50, 1500, 0 },     // pack OV protect (0.1 V)
            { 10, 50, 1500, 0 },    // pack OV recover
            { 12, 1000, 4000, 0 },  // cell UV protect
            { 14, 1000, 4000, 0 },  // cell UV recover
            { 20, 50, 1500, 0 },    // pack UV protect
            { 22, 50, 1500, 0 },    // pack UV recover
            { 56, 20, 100, 1 },     // charge high temperature protect (C)
            { 60, 20, 100, 1 },     // discharge high temperature protect
            { 64, 40, 120, 1 },     // MOS high temperature protect
            { 68, -40, 20, 1 },     // charge low temperature protect
            { 72, -40, 20, 1 },     // discharge low temperature protect
            { 154, 1, 32, 0 },      // cell count
            { 92, -40, 20, 1 },     // charge low temperature warning (C)
            { 104, 10, 5000, 0 },   // charge overcurrent protect (0.1 A)
            { 174, 1500, 4500, 0 }, // cell voltage at SOC 100% (mV)
            { 300, 10, 3600, 0 },   // auto standby time (s)
            { 382, 0, 16, 0 },      // sub-machine count
            { 608, 1, 32, 0 },      // max cell count of the collector
        };

        // Cell type key (AntDict.BatteryType), then mV: OV, OV recover, OV2, OV2 recover, UV,
        // UV recover, UV2, UV2 recover, OV warning, recover, UV warning, recover, then the cell
        // voltage at SOC 100%, 90% ... 0%.
        private static readonly int[][] Presets =
        {
            new[] { 0xFAF3, 2800, 2650, 2850, 2700, 1800, 2000, 1700, 1900, 2700, 2600, 2000, 2100,
                    2650, 2550, 2500, 2450, 2400, 2350, 2300, 2250, 2200, 2100, 1800 },
            new[] { 0xFAF1, 4250, 4100, 4300, 4150, 2800, 3100, 2600, 3000, 4150, 4050, 3200, 3300,
                    4150, 4050, 3950, 3850, 3770, 3700, 3650, 3600, 3550, 3450, 3000 },
            new[] { 0xFAF2, 3650, 3400, 3700, 3450, 2500, 2800, 2300, 2700, 3550, 3450, 2900, 3000,
                    3450, 3350, 3330, 3310, 3300, 3290, 3280, 3260, 3220, 3200, 2800 },
        };

        private byte[] working = new byte[Size];

        private byte[] saved = new byte[Size];

        public ParameterStore()
        {
            FactoryReset();
        }

        /// <summary>
        /// Restores the factory values of a 16-cell 100 Ah LiFePO4 pack in both copies.
        /// </summary>
        public void FactoryReset()
        {
            working = new byte[Size];
            SetWord(154, 16);
            SetWord(158, 2700);
            SetWord(160, 500);
            SetLong(162, 100000000);
            SetLong(166, 80000000);
            SetLong(170, 100000000);
            LoadPreset(2);
            SetWord(24, 500);
            SetWord(26, 300);
            SetWord(48, 300);
            SetWord(50, 200);
            short[] temperatures = { 55, 50, 60, 55, 90, 80, 0, 5, -20, -15, 0, 0, 50, 45, 55, 50, 80, 70, 3, 8, -15, -10 };
            for (int i = 0; i < temperatures.Length; i++)
            {
                SetWord(56 + 2 * i, (ushort)temperatures[i]);
            }
            int[] currents = { 1000, 10, 1500, 10, 2500, 500, 600, 300, 0, 0, 900, 800, 1300, 1200, 20, 10 };
            int[] balance = { 3600, 3380, 10, 5, 100, 20 };
            for (int i = 0; i < currents.Length; i++)
            {
                SetWord(104 + 2 * i, currents[i]);
            }
            for (int i = 0; i < balance.Length; i++)
            {
                SetWord(136 + 2 * i, balance[i]);
            }
            SetText(262, 32, "LFP16S100AH-0001");
            SetWord(298, 3000);
            SetWord(300, 300);
            SetWord(302, 1);
            SetWord(304, 10);
            SetWord(310, 3300);
            for (int i = 0; i < DefaultPasswords.Length; i++)
            {
                SetText(PasswordAddress[i], PasswordLength[i], DefaultPasswords[i]);
            }
            SetWord(608, 16);
            SetWord(610, 4);
            SetText(620, 16, "BMS-HW-V2.1");
            SetText(636, 16, "BMS-FW-V3.05");
            SetText(652, 16, "MBX2024000123456");
            SetText(668, 8, "20240315");
            SetText(676, 8, "20240420");
            SetText(684, 16, "BMS-16S-LFP");
            SetWord(700, 600);
            SetWord(702, 300);
            saved = (byte[])working.Clone();
        }

        /// <summary>
        /// Loads the thresholds and SOC table of a chemistry (0 lithium titanate, 1 ternary,
        /// 2 LiFePO4) into the working copy; pack values follow the cell count.
        /// </summary>
        public void LoadPreset(int chemistry)
        {
            int[] p = Presets[chemistry];
            int cells = Word(154);
            int[] cellAddress = { 0, 2, 4, 6, 12, 14, 16, 18, 32, 34, 40, 42 };
            for (int i = 0; i < cellAddress.Length; i++)
            {
                SetWord(cellAddress[i], p[1 + i]);
            }
            int[,] packFromCell = { { 8, 1 }, { 10, 2 }, { 20, 5 }, { 22, 6 }, { 36, 9 }, { 38, 10 }, { 44, 11 }, { 46, 12 } };
            for (int i = 0; i < packFromCell.GetLength(0); i++)
            {
                SetWord(packFromCell[i, 0], p[packFromCell[i, 1]] * cells / 100);
            }
            for (int i = 0; i < 11; i++)
            {
                SetWord(174 + 2 * i, p[13 + i]);
            }
            SetWord(152, p[0]);
        }

        public void Save()
        {
            saved = (byte[])working.Clone();
        }

        public void Reload()
        {
            working = (byte[])saved.Clone();
        }

        public bool InRange(int address, int count)
        {
            return address >= 0 && count >= 0 && address + count <= Size;
        }

        public byte[] Read(int address, int count)
        {
            byte[] data = new byte[count];
            Array.Copy(working, address, data, 0, count);
            return data;
        }

        public void Write(int address, byte[] frame, int offset, int count)
        {
            Array.Copy(frame, offset, working, address, count);
        }

        public int Word(int address)
        {
            return working[address] | (working[address + 1] << 8);
        }

        public int SavedWord(int address)
        {
            return saved[address] | (saved[address + 1] << 8);
        }

        public long SavedLong(int address)
        {
            return (uint)(SavedWord(address) | (SavedWord(address + 2) << 16));
        }

        /// <summary>
        /// Access level a write needs: the password block wants level 3, the rest level 1.
        /// </summary>
        public static int RequiredLevel(int address, int count)
        {
            return address < 374 && address + count > 330 ? 3 : 1;
        }

        /// <summary>
        /// Writes to the pack block (cell type, count, capacity, SOC table) take effect once saved.
        /// </summary>
        public static bool NeedsSaving(int address, int count)
        {
            return address < 298 && address + count > 152;
        }

        /// <summary>
        /// Checks every word of a write that has a range: 0 in range, 2 below min, 3 above max, with
        /// the word's address and the limit.
        /// </summary>
        public int CheckRange(int address, byte[] frame, int offset, int count, out int wordAddress, out int limit)
        {
            wordAddress = 0;
            limit = 0;
            for (int i = 0; i < Limits.GetLength(0); i++)
            {
                int at = Limits[i, 0];
                if (at < address || at + 2 > address + count)
                {
                    continue;
                }
                int value = frame[offset + at - address] | (frame[offset + at - address + 1] << 8);
                if (Limits[i, 3] == 1)
                {
                    value = (short)value;
                }
                wordAddress = at;
                if (value < Limits[i, 1])
                {
                    limit = Limits[i, 1];
                    return 2;
                }
                if (value > Limits[i, 2])
                {
                    limit = Limits[i, 2];
                    return 3;
                }
            }
            return 0;
        }

        /// <summary>
        /// Level whose password field starts at address, 0 for any other address.
        /// </summary>
        public static int PasswordLevel(int address)
        {
            return Array.IndexOf(PasswordAddress, address) + 1;
        }

        /// <summary>
        /// True when the NUL-terminated text given matches the stored password of the level.
        /// </summary>
        public bool PasswordMatches(int level, byte[] frame, int offset, int count)
        {
            string stored = Text(PasswordAddress[level - 1], PasswordLength[level - 1]);
            string given = Encoding.ASCII.GetString(frame, offset, count).Split('\0')[0];
            return stored.Length > 0 && stored == given;
        }

        private string Text(int address, int count)
        {
            return Encoding.ASCII.GetString(working, address, count).Split('\0')[0];
        }

        private void SetWord(int address, int value)
        {
            working[address] = (byte)value;
            working[address + 1] = (byte)(value >> 8);
        }

        private void SetLong(int address, long value)
        {
            SetWord(address, (int)(value & 0xFFFF));
            SetWord(address + 2, (int)((value >> 16) & 0xFFFF));
        }

        private void SetText(int address, int count, string text)
        {
            Array.Clear(working, address, count);
            Encoding.ASCII.GetBytes(text, 0, Math.Min(text.Length, count), working, address);
        }
    }
}
