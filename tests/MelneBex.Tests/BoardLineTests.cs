using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;
using Xunit;

namespace MelneBex.Tests
{
    /// <summary>
    /// Frames built by Helper sent over the serial line to the board stand-in. Needs the line and
    /// the board running and LD_PRELOAD set to their pty shim (stubs/board/start.sh, as .ci/run
    /// does). Tests that use the line join the "BoardLine" collection so they never run at once.
    /// </summary>
    [Collection("BoardLine")]
    public class BoardLineTests
    {
        [Fact]
        public void BoardAnswersTheIdRead()
        {
            using (var port = Open())
            {
                byte[] reply = Ask(port, Helper.ReadData(0, 12, 4), 0x14);
                ushort crc = Helper.CheckCrc16(reply, 1, 17);
                Assert.Equal(22, reply.Length);
                Assert.Equal(new byte[] { (byte)(crc >> 8), (byte)crc, 0xAA, 0x55 }, new[] { reply[18], reply[19], reply[20], reply[21] });
            }
        }

        [Fact]
        public void WrittenParameterIsReadBack()
        {
            using (var port = Open())
            {
                Ask(port, Helper.WriteData(330, 8, 0x23, Encoding.ASCII.GetBytes("12345678")), 0x43);
                byte[] result = Ask(port, Helper.WriteData(0, 2, 0x22, BitConverter.GetBytes((ushort)3600)), 0x61);
                byte[] reply = Ask(port, Helper.ReadData(0, 2, 2), 0x12);
                Assert.Equal(0, result[3]);
                Assert.Equal(3600, BitConverter.ToUInt16(reply, 6));
            }
        }

        private static SerialPort Open()
        {
            var port = new SerialPort(BoardSession.Port, 115200);
            port.Open();
            port.DiscardInBuffer();
            return port;
        }

        /// <summary>
        /// Sends a frame and returns the first answer of the type wanted (10 + len bytes each).
        /// </summary>
        private static byte[] Ask(SerialPort port, byte[] frame, int type)
        {
            var received = new List<byte>();
            port.Write(frame, 0, frame.Length);
            for (int waited = 0; waited < 3000; waited += 10)
            {
                while (port.BytesToRead > 0)
                {
                    received.Add((byte)port.ReadByte());
                }
                while (received.Count >= 6 && received.Count >= 10 + received[5])
                {
                    byte[] answer = received.GetRange(0, 10 + received[5]).ToArray();
                    received.RemoveRange(0, answer.Length);
                    if (answer[2] == type)
                    {
                        return answer;
                    }
                }
                Thread.Sleep(10);
            }
            throw new TimeoutException("no answer of type " + type.ToString("X2"));
        }
    }
}
