// Stands in for the gateway's Modbus library, which no registry serves: Modbus RTU framing on a
// serial port.
namespace Modbus.Device
{
    using System;
    using System.Diagnostics;
    using System.IO.Ports;
    using System.Threading;

    /// <summary>
    /// Кадр Modbus RTU: адрес, функция, данные, CRC-16 (младший байт первым).
    /// </summary>
    internal static class RtuFrame
    {
        /// <summary>
        /// Функция шлюза, не входящая в стандарт: за ней байт подфункции, байт длины и данные.
        /// </summary>
        public const byte ClpFunction = 0x6D;

        public static ushort Crc(byte[] data, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return crc;
        }

        public static bool IsCrcValid(byte[] frame)
        {
            ushort crc = Crc(frame, frame.Length - 2);
            return frame[frame.Length - 2] == (byte)(crc & 0xFF) && frame[frame.Length - 1] == (byte)(crc >> 8);
        }

        /// <summary>
        /// Frame of the gateway's function without its CRC: address, function, sub-function,
        /// byte count, data.
        /// </summary>
        public static byte[] ClpBody(byte address, byte function, byte subFunction, byte[] data)
        {
            byte[] body = new byte[4 + data.Length];
            body[0] = address;
            body[1] = function;
            body[2] = subFunction;
            body[3] = (byte)data.Length;
            Array.Copy(data, 0, body, 4, data.Length);
            return body;
        }

        public static void Write(SerialPort port, byte[] body)
        {
            byte[] frame = new byte[body.Length + 2];
            Array.Copy(body, frame, body.Length);
            ushort crc = Crc(body, body.Length);
            frame[body.Length] = (byte)(crc & 0xFF);
            frame[body.Length + 1] = (byte)(crc >> 8);
            port.Write(frame, 0, frame.Length);
        }

        /// <summary>
        /// Length of the frame begun in buf, or the count of bytes still needed to know it; -1 for
        /// a function this library does not speak.
        /// </summary>
        private static int Length(byte[] buf, int count)
        {
            if (count < 2) return 2;
            if ((buf[1] & 0x80) != 0) return 5;
            if (buf[1] != ClpFunction) return -1;
            if (count < 4) return 4;
            return 4 + buf[3] + 2;
        }

        /// <summary>
        /// Reads exactly one frame, CRC unchecked, or null when it is not whole in timeoutMs
        /// (negative: no limit). Reads no byte past it.
        /// </summary>
        public static byte[] Read(SerialPort port, int timeoutMs)
        {
            Stopwatch watch = Stopwatch.StartNew();
            byte[] buf = new byte[4 + 255 + 2];
            int count = 0;
            while (true)
            {
                int length = Length(buf, count);
                if (length < 0)
                {
                    // Not a frame start: drop the first byte and look again.
                    Array.Copy(buf, 1, buf, 0, --count);
                    continue;
                }
                if (count == length)
                {
                    byte[] frame = new byte[length];
                    Array.Copy(buf, frame, length);
                    return frame;
                }
                if (port.BytesToRead > 0)
                {
                    count += port.Read(buf, count, Math.Min(port.BytesToRead, length - count));
                    continue;
                }
                if (timeoutMs >= 0 && watch.ElapsedMilliseconds > timeoutMs) return null;
                Thread.Sleep(1);
            }
        }
    }
}
