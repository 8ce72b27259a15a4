// Stands in for the gateway's Modbus library, which no registry serves: the Modbus master.
namespace Modbus.Device
{
    using System;
    using System.IO.Ports;

    /// <summary>
    /// Modbus-мастер на последовательном порту.
    /// </summary>
    public abstract class ModbusMaster : IDisposable
    {
        private readonly SerialPort _port;

        protected ModbusMaster(SerialPort port)
        {
            _port = port;
        }

        /// <summary>
        /// Sends a request of the gateway's function and returns the reply's data, or null on no
        /// reply in the port's ReadTimeout, a bad CRC, an exception reply or a reply to another
        /// request. Address 0 asks every device, and any one may answer.
        /// </summary>
        internal byte[] Request(byte address, byte subFunction, byte[] data)
        {
            byte[] body = RtuFrame.ClpBody(address, RtuFrame.ClpFunction, subFunction, data);
            byte[] reply;
            // One transaction at a time: the program also asks from a background thread.
            lock (_port)
            {
                _port.DiscardInBuffer();
                RtuFrame.Write(_port, body);
                reply = RtuFrame.Read(_port, _port.ReadTimeout);
            }
            if (reply == null || !RtuFrame.IsCrcValid(reply)) return null;
            if ((address != 0 && reply[0] != address) || reply[1] != RtuFrame.ClpFunction || reply[2] != subFunction) return null;
            byte[] result = new byte[reply[3]];
            Array.Copy(reply, 4, result, 0, result.Length);
            return result;
        }

        /// <summary>
        /// The port belongs to the caller and stays open.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class ModbusMasterRtu : ModbusMaster
    {
        private ModbusMasterRtu(SerialPort port)
            : base(port)
        {
        }

        public static ModbusMasterRtu Create(SerialPort port)
        {
            return new ModbusMasterRtu(port);
        }
    }
}
