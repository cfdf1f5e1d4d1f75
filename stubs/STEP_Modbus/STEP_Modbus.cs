// Stands in for the drive maker's STEP_Modbus_LIB (not to be had): Modbus RTU through ModbusSerialMaster.
using System;
using System.IO.Ports;
using Modbus.Device;

namespace STEP_Modbus_LIB
{
    public class STEP_Modbus
    {
        private SerialPort serial;
        private ModbusSerialMaster master;

        public void CommConect(string mode, string ip, string port, int baud)
        {
            if (mode != "ModbusRTU")
            {
                throw new NotSupportedException(mode);
            }
            CommDisconnect();
            SerialPort p = new SerialPort(port, baud, Parity.None, 8, StopBits.One);
            p.Open();
            serial = p;
            master = ModbusSerialMaster.CreateRtu(p);
            // A silent unit costs two tries of 75 ms, so a search over 250 addresses ends within a minute.
            master.Transport.Retries = 1;
            master.Transport.ReadTimeout = 75;
        }

        public bool GetComStatus()
        {
            return serial != null && serial.IsOpen;
        }

        public ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            return Master().ReadHoldingRegisters(slaveAddress, startAddress, numberOfPoints);
        }

        public void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value)
        {
            Master().WriteSingleRegister(slaveAddress, registerAddress, value);
        }

        public void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data)
        {
            Master().WriteMultipleRegisters(slaveAddress, startAddress, data);
        }

        public void CommDisconnect()
        {
            serial?.Close();
            serial = null;
        }

        private ModbusSerialMaster Master()
        {
            if (!GetComStatus())
            {
                throw new InvalidOperationException("Not connected");
            }
            return master;
        }
    }
}
