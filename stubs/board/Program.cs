using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using MelneBex;

namespace BoardStandIn
{
    /// <summary>
    /// Stands in for the battery board (no board is attached here): serves the far end of the
    /// serial line (default /tmp/ttyBMS, see stubs/board/start.sh), gathers the frames the program
    /// sends (7E A1 ... AA 55, CRC checked with Helper.CheckCrc16), prints each frame and each
    /// answer, and writes the answers back. Mono never raises DataReceived, so it polls.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string portName = args.Length > 0 ? args[0] : "/tmp/ttyBMS";
            var board = new Board();
            for (int i = 0; i < ParameterStore.DefaultPasswords.Length; i++)
            {
                Console.WriteLine("password of level " + (i + 1) + ": " + ParameterStore.DefaultPasswords[i]);
            }
            using (var port = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One))
            {
                port.Open();
                Console.WriteLine("board stand-in listening on " + portName);
                var buffer = new List<byte>();
                byte[] chunk = new byte[4096];
                DateTime lastByte = DateTime.UtcNow;
                while (true)
                {
                    int count = port.BytesToRead;
                    if (count == 0)
                    {
                        // A frame that stays incomplete for a second is dropped byte by byte.
                        if (buffer.Count > 0 && (DateTime.UtcNow - lastByte).TotalSeconds > 1)
                        {
                            buffer.RemoveAt(0);
                            lastByte = DateTime.UtcNow;
                        }
                        else
                        {
                            Thread.Sleep(5);
                            continue;
                        }
                    }
                    else
                    {
                        count = port.Read(chunk, 0, Math.Min(count, chunk.Length));
                        for (int i = 0; i < count; i++)
                        {
                            buffer.Add(chunk[i]);
                        }
                        lastByte = DateTime.UtcNow;
                    }
                    byte[] frame;
                    while ((frame = TakeFrame(buffer)) != null)
                    {
                        Console.WriteLine("<- " + BitConverter.ToString(frame).Replace('-', ' '));
                        foreach (byte[] reply in board.Handle(frame))
                        {
                            Console.WriteLine("-> " + BitConverter.ToString(reply).Replace('-', ' '));
                            port.Write(reply, 0, reply.Length);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes the first whole frame off the buffer, skipping bytes that start no valid frame;
        /// null while the frame at the start is incomplete. A read request carries no data
        /// bytes (10 bytes), any other frame len data bytes.
        /// </summary>
        private static byte[] TakeFrame(List<byte> buffer)
        {
            while (buffer.Count >= 10)
            {
                if (buffer[0] != 0x7E || buffer[1] != 0xA1)
                {
                    buffer.RemoveAt(0);
                    continue;
                }
                int length = Board.IsRead(buffer[2]) ? 10 : 10 + buffer[5];
                if (buffer.Count < length)
                {
                    return null;
                }
                byte[] frame = buffer.GetRange(0, length).ToArray();
                ushort crc = Helper.CheckCrc16(frame, 1, length - 5);
                if (frame[length - 4] == (byte)(crc >> 8) && frame[length - 3] == (byte)crc
                    && frame[length - 2] == 0xAA && frame[length - 1] == 0x55)
                {
                    buffer.RemoveRange(0, length);
                    return frame;
                }
                Console.WriteLine("bad frame dropped: " + BitConverter.ToString(frame).Replace('-', ' '));
                buffer.RemoveAt(0);
            }
            return null;
        }
    }
}
