// Stands in for the gateway's Modbus library, which no registry serves: helpers.
namespace Modbus.Helpers
{
    using System;

    public static class ModbusUtility
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1);

        public static ushort ReverseBytes16(ushort value)
        {
            return (ushort)((value << 8) | (value >> 8));
        }

        /// <summary>
        /// Seconds from 1970-01-01, with no time-zone shift either way.
        /// </summary>
        public static DateTime UnixTimeStampToDateTime(uint timeStamp)
        {
            return UnixEpoch.AddSeconds(timeStamp);
        }

        public static long DateTimeToUnixTimeStamp(DateTime dateTime)
        {
            return (long)(dateTime - UnixEpoch).TotalSeconds;
        }

        public static ushort HiWord(uint value)
        {
            return (ushort)(value >> 16);
        }

        public static ushort LoWord(uint value)
        {
            return (ushort)value;
        }
    }
}
