// Stands in for the drive (a device): answers Modbus RTU functions 3, 6 and 16 for the given units.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using Modbus.Device;

namespace Drive
{
    internal static class Program
    {
        // mono Drive.exe PORT CODE UNIT [UNIT...]
        private static void Main(string[] args)
        {
            Dictionary<byte, ushort[]> units = new Dictionary<byte, ushort[]>();
            for (int i = 2; i < args.Length; i++)
            {
                byte unit = byte.Parse(args[i]);
                units[unit] = new ushort[65536];
                units[unit][298] = unit;
                units[unit][150] = ushort.Parse(args[1]);
            }
            SerialPort port = new SerialPort(args[0], 19200, Parity.None, 8, StopBits.One) { ReadTimeout = 50 };
            port.Open();
            List<byte> buf = new List<byte>();
            while (true)
            {
                try
                {
                    buf.Add((byte)port.ReadByte());
                }
                catch (TimeoutException)
                {
                    // A silence gap ends any partial frame.
                    buf.Clear();
                    continue;
                }
                while (buf.Count >= 8)
                {
                    int n = buf[1] == 16 ? 9 + buf[6] : 8;
                    if (buf.Count < n)
                    {
                        break;
                    }
                    byte[] f = buf.GetRange(0, n).ToArray();
                    if (ModbusSerialMaster.Crc16(f, n) != 0)
                    {
                        buf.RemoveAt(0);
                        continue;
                    }
                    buf.RemoveRange(0, n);
                    Answer(port, units, f);
                }
            }
        }

        private static void Answer(SerialPort port, Dictionary<byte, ushort[]> units, byte[] f)
        {
            int fn = f[1], a = f[2] << 8 | f[3], n = fn == 6 ? 1 : f[4] << 8 | f[5];
            ushort[] regs;
            if (!units.TryGetValue(f[0], out regs))
            {
                Console.WriteLine("unit {0} fn {1} addr {2}: silent", f[0], fn, a);
                return;
            }
            // A count outside 1 to 125 gets exception code 2 here, where the Modbus standard gives
            // code 3 to a bad quantity.
            int error = fn != 3 && fn != 6 && fn != 16 ? 1
                : n < 1 || n > 125 || a + n > 65536 || fn == 16 && f[6] != 2 * n ? 2 : 0;
            List<byte> r = new List<byte> { f[0], (byte)(error == 0 ? fn : fn | 0x80) };
            if (error != 0)
            {
                r.Add((byte)error);
            }
            else if (fn == 3)
            {
                r.Add((byte)(2 * n));
                for (int i = a; i < a + n; i++)
                {
                    r.Add((byte)(regs[i] >> 8));
                    r.Add((byte)regs[i]);
                }
            }
            else
            {
                for (int i = 0; i < n; i++)
                {
                    regs[a + i] = (ushort)(fn == 6 ? f[4] << 8 | f[5] : f[7 + 2 * i] << 8 | f[8 + 2 * i]);
                }
                r.AddRange(new ArraySegment<byte>(f, 2, 4));
            }
            Console.WriteLine("unit {0} fn {1} addr {2} values {3}", f[0], fn, a,
                error != 0 ? "exception " + error : string.Join(" ", new ArraySegment<ushort>(regs, a, n)));
            ushort crc = ModbusSerialMaster.Crc16(r.ToArray(), r.Count);
            r.Add((byte)crc);
            r.Add((byte)(crc >> 8));
            port.Write(r.ToArray(), 0, r.Count);
        }
    }
}
