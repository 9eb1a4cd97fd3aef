using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Reads an Intel HEX file into u8BinFileBuffer (allocated by the caller). Data records (00)
        /// are placed at their address minus the lowest address of the file; extended segment (02)
        /// and extended linear address (04) records set the upper address, 03 and 05 are ignored.
        /// Returns the image length (highest address written + 1 - lowest address), or -1 when a
        /// line is malformed, a checksum is wrong, the end-of-file record is missing, the file holds
        /// no data or the image does not fit the buffer.
        /// </summary>
        private long HexFileRead(string path)
        {
            List<long> addresses = new List<long>();
            List<byte[]> blocks = new List<byte[]>();
            long upperAddress = 0;
            bool endOfFile = false;
            foreach (string text in File.ReadAllLines(path))
            {
                string line = text.Trim();
                if (line == "")
                {
                    continue;
                }
                if (endOfFile || line[0] != ':' || line.Length < 11 || line.Length % 2 == 0)
                {
                    return -1;
                }
                byte[] record = new byte[(line.Length - 1) / 2];
                byte sum = 0;
                for (int i = 0; i < record.Length; i++)
                {
                    if (!byte.TryParse(line.Substring(1 + i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out record[i]))
                    {
                        return -1;
                    }
                    sum += record[i];
                }
                // record = count, address high, address low, type, data, checksum; all bytes sum to 0
                if (sum != 0 || record.Length != record[0] + 5)
                {
                    return -1;
                }
                switch (record[3])
                {
                    case 0x00:
                        if (record[0] > 0)
                        {
                            byte[] data = new byte[record[0]];
                            Array.Copy(record, 4, data, 0, record[0]);
                            addresses.Add(upperAddress + ((record[1] << 8) | record[2]));
                            blocks.Add(data);
                        }
                        break;
                    case 0x01:
                        endOfFile = true;
                        break;
                    case 0x02:
                    case 0x04:
                        if (record[0] != 2)
                        {
                            return -1;
                        }
                        upperAddress = (long)((record[4] << 8) | record[5]) << (record[3] == 0x02 ? 4 : 16);
                        break;
                    case 0x03:
                    case 0x05:
                        break;
                    default:
                        return -1;
                }
            }
            if (!endOfFile || blocks.Count == 0)
            {
                return -1;
            }
            long baseAddress = long.MaxValue;
            long endAddress = 0;
            for (int i = 0; i < blocks.Count; i++)
            {
                baseAddress = Math.Min(baseAddress, addresses[i]);
                endAddress = Math.Max(endAddress, addresses[i] + blocks[i].Length);
            }
            if (endAddress - baseAddress > u8BinFileBuffer.Length)
            {
                return -1;
            }
            for (int i = 0; i < blocks.Count; i++)
            {
                Array.Copy(blocks[i], 0, u8BinFileBuffer, addresses[i] - baseAddress, blocks[i].Length);
            }
            return endAddress - baseAddress;
        }

        /// <summary>
        /// Puts the firmware file chosen in a file dialog (.bin or .hex) into txtPath.
        /// </summary>
        private void btn_OpenFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "*.bin;*.hex|*.bin;*.hex";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtPath.Text = dialog.FileName;
                }
            }
        }
    }
}
