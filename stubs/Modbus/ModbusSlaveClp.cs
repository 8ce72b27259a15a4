// Stands in for the gateway's Modbus library, which no registry serves: the slave side of the
// gateway's function.
namespace Modbus.Extensions.Bsh2
{
    using System;
    using System.IO.Ports;
    using Modbus.Device;

    /// <summary>
    /// Slave that answers requests of the gateway's function (see ModbusMasterClp).
    /// </summary>
    public class ModbusSlaveClp : ModbusSlave
    {
        private ModbusSlaveClp(byte address, SerialPort port)
            : base(address, port)
        {
        }

        public static ModbusSlaveClp Create(byte address, SerialPort port)
        {
            return new ModbusSlaveClp(address, port);
        }

        /// <summary>
        /// Answers request from this address with its sub-function and data.
        /// </summary>
        public void Reply(byte[] request, byte[] data)
        {
            byte[] body = new byte[4 + data.Length];
            body[0] = Address;
            body[1] = request[1];
            body[2] = request[2];
            body[3] = (byte)data.Length;
            Array.Copy(data, 0, body, 4, data.Length);
            Send(body);
        }

        /// <summary>
        /// Exception reply: the function with its high bit set, then the code.
        /// </summary>
        public void ReplyError(byte[] request, byte code)
        {
            Send(new byte[] { Address, (byte)(request[1] | 0x80), code });
        }
    }
}
