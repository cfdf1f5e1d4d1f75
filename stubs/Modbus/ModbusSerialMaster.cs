// Stands in for NModbus4's Modbus.Device.ModbusSerialMaster (not served here): Modbus RTU over a SerialPort.
using System;
using System.IO;
using System.IO.Ports;

namespace Modbus.Device
{
    public class ModbusTransport
    {
        private readonly SerialPort port;

        internal ModbusTransport(SerialPort port)
        {
            this.port = port;
        }

        public int Retries { get; set; } = 3;

        public int ReadTimeout
        {
            get { return port.ReadTimeout; }
            set { port.ReadTimeout = value; }
        }
    }

    public class ModbusSerialMaster
    {
        private readonly SerialPort port;

        private ModbusSerialMaster(SerialPort port)
        {
            this.port = port;
            Transport = new ModbusTransport(port);
        }

        public ModbusTransport Transport { get; }

        public static ModbusSerialMaster CreateRtu(SerialPort port)
        {
            return new ModbusSerialMaster(port);
        }

        /// <summary>
        /// NModbus4 rejects a count outside 1 to 125 with an ArgumentException before sending, but
        /// this stub sends any count.
        /// </summary>
        public ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            byte[] r = Request(Frame(slaveAddress, 3, startAddress, numberOfPoints, new ushort[0]));
            ushort[] values = new ushort[numberOfPoints];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = (ushort)(r[3 + 2 * i] << 8 | r[4 + 2 * i]);
            }
            return values;
        }

        public void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value)
        {
            Request(Frame(slaveAddress, 6, registerAddress, value, new ushort[0]));
        }

        public void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data)
        {
            // A null data array throws NullReferenceException here, where NModbus4 checks the
            // array first and throws an ArgumentException.
            Request(Frame(slaveAddress, 16, startAddress, (ushort)data.Length, data));
        }

        // CRC-16 (Modbus); over a whole frame with its CRC (low byte first) it gives 0.
        public static ushort Crc16(byte[] data, int length)
        {
            int crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int b = 0; b < 8; b++)
                {
                    crc = (crc & 1) != 0 ? crc >> 1 ^ 0xA001 : crc >> 1;
                }
            }
            return (ushort)crc;
        }

        private static byte[] Frame(byte unit, byte function, ushort a, ushort b, ushort[] data)
        {
            int head = function == 16 ? 7 : 6;
            byte[] f = new byte[head + 2 * data.Length + 2];
            f[0] = unit;
            f[1] = function;
            f[2] = (byte)(a >> 8);
            f[3] = (byte)a;
            f[4] = (byte)(b >> 8);
            f[5] = (byte)b;
            f[6] = (byte)(2 * data.Length);
            for (int i = 0; i < data.Length; i++)
            {
                f[head + 2 * i] = (byte)(data[i] >> 8);
                f[head + 2 * i + 1] = (byte)data[i];
            }
            ushort crc = Crc16(f, f.Length - 2);
            f[f.Length - 2] = (byte)crc;
            f[f.Length - 1] = (byte)(crc >> 8);
            return f;
        }

        private byte[] Request(byte[] q)
        {
            bool read = q[1] == 3;
            int n = q[4] << 8 | q[5];
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    port.DiscardInBuffer();
                    port.Write(q, 0, q.Length);
                    byte[] r = new byte[read ? 5 + 2 * n : 8];
                    Read(r, 0, 5);
                    if (r[0] == q[0] && r[1] == (q[1] | 0x80) && Crc16(r, 5) == 0)
                    {
                        // A Modbus exception reply throws InvalidOperationException here, where
                        // NModbus4 throws its SlaveException.
                        throw new InvalidOperationException("Modbus exception " + r[2]);
                    }
                    Read(r, 5, r.Length - 5);
                    bool ok = Crc16(r, r.Length) == 0 && (!read || r[2] == 2 * n);
                    for (int i = 0; i < (read ? 2 : 6); i++)
                    {
                        ok &= r[i] == q[i];
                    }
                    if (!ok)
                    {
                        throw new IOException("Bad Modbus reply");
                    }
                    return r;
                }
                catch (Exception e) when ((e is TimeoutException || e is IOException) && attempt < Transport.Retries)
                {
                }
            }
        }

        private void Read(byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int got = port.Read(buffer, offset, count);
                offset += got;
                count -= got;
            }
        }
    }
}
