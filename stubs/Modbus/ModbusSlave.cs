// Stands in for the gateway's Modbus library, which no registry serves: the Modbus slave.
namespace Modbus.Device
{
    using System;
    using System.Diagnostics;
    using System.IO.Ports;

    /// <summary>
    /// Modbus-слave на последовательном порту: читает порт только при вызове Receive.
    /// </summary>
    public class ModbusSlave : IDisposable
    {
        protected readonly SerialPort Port;

        public byte Address { get; private set; }

        protected ModbusSlave(byte address, SerialPort port)
        {
            Address = address;
            Port = port;
        }

        /// <summary>
        /// The next whole frame to this address or to all (address 0), CRC included, or null when
        /// none came in timeoutMs. Frames to others and frames with a bad CRC are passed over.
        /// </summary>
        public byte[] Receive(int timeoutMs)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                long left = timeoutMs - watch.ElapsedMilliseconds;
                if (left < 0) return null;
                byte[] frame = RtuFrame.Read(Port, (int)left);
                if (frame == null) return null;
                if (RtuFrame.IsCrcValid(frame) && (frame[0] == Address || frame[0] == 0)) return frame;
            }
        }

        /// <summary>
        /// Sends a frame: the CRC is added to body.
        /// </summary>
        public void Send(byte[] body)
        {
            RtuFrame.Write(Port, body);
        }

        /// <summary>
        /// The port belongs to the caller and stays open.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
