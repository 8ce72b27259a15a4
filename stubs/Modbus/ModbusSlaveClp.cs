// Stands in for the gateway's Modbus library, which no registry serves: the slave side of the
// gateway's function.
namespace Modbus.Extensions.Bsh2
{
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
            Send(RtuFrame.ClpBody(Address, request[1], request[2], data));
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
