// Stands in for the gateway's Modbus library, which no registry serves: the gateway's requests.
namespace Modbus.Extensions.Clp
{
    using System;
    using System.Collections.Generic;
    using Modbus.Device;

    /// <summary>
    /// Requests of the gateway's function 0x6D. Frame data: sub-function, byte count, then the
    /// data, words high byte first. Sub-functions and their request data:
    ///   0x10 Detect: none; reply: the device's address word;
    ///   0x11 ReadConfig: param, index; reply: the param's words;
    ///   0x12 WriteConfig: param, index, words; reply: param, index;
    ///   0x13 ReadLog: first record, count (words); reply: 8 bytes a record;
    ///   0x14 ReadConfigOfModules: offset (word); reply: map words from offset, up to MapPart;
    ///   0x15 WriteConfigOfModules: offset (word), up to MapPart words; offset 0 starts a new map;
    ///   0x16 SendCmdToModule: command words; reply: none.
    /// Each call gives false (Detect: null) on no reply, a bad CRC or an exception reply.
    /// </summary>
    public static class ModbusMasterClp
    {
        public const byte SubDetect = 0x10;
        public const byte SubReadConfig = 0x11;
        public const byte SubWriteConfig = 0x12;
        public const byte SubReadLog = 0x13;
        public const byte SubReadMap = 0x14;
        public const byte SubWriteMap = 0x15;
        public const byte SubSendCmd = 0x16;

        /// <summary>
        /// Log records and map words in one frame (255 data bytes at most).
        /// </summary>
        public const int LogPart = 31;
        public const int MapPart = 120;
        public const int MapMax = 256;

        public static byte[] ToBytes(IList<ushort> words)
        {
            byte[] bytes = new byte[words.Count * 2];
            for (int i = 0; i < words.Count; i++)
            {
                bytes[2 * i] = (byte)(words[i] >> 8);
                bytes[2 * i + 1] = (byte)words[i];
            }
            return bytes;
        }

        public static ushort[] ToWords(byte[] bytes, int offset)
        {
            ushort[] words = new ushort[(bytes.Length - offset) / 2];
            for (int i = 0; i < words.Length; i++)
            {
                words[i] = (ushort)((bytes[offset + 2 * i] << 8) | bytes[offset + 2 * i + 1]);
            }
            return words;
        }

        private static byte[] Concat(byte[] head, byte[] tail)
        {
            byte[] all = new byte[head.Length + tail.Length];
            head.CopyTo(all, 0);
            tail.CopyTo(all, head.Length);
            return all;
        }

        public static ushort[] Detect(ModbusMaster master)
        {
            byte[] reply = master.Request(0, SubDetect, new byte[0]);
            return reply == null ? null : ToWords(reply, 0);
        }

        public static bool ReadConfig(ModbusMaster master, byte address, byte param, out ushort[] words)
        {
            words = null;
            return ReadConfig(master, address, param, 0, ref words);
        }

        public static bool ReadConfig(ModbusMaster master, byte address, byte param, byte index, ref ushort[] words)
        {
            byte[] reply = master.Request(address, SubReadConfig, new byte[] { param, index });
            if (reply == null) return false;
            words = ToWords(reply, 0);
            return true;
        }

        public static bool WriteConfig(ModbusMaster master, byte address, byte param, ushort[] words)
        {
            return WriteConfig(master, address, param, 0, words);
        }

        public static bool WriteConfig(ModbusMaster master, byte address, byte param, byte index, ushort[] words)
        {
            return master.Request(address, SubWriteConfig, Concat(new byte[] { param, index }, ToBytes(words))) != null;
        }

        /// <summary>
        /// Asks in parts of LogPart records; a part shorter than asked ends the log.
        /// </summary>
        public static bool ReadLog(ModbusMaster master, byte address, ushort first, ushort count, out byte[] records)
        {
            records = null;
            List<byte> all = new List<byte>();
            int done = 0;
            while (done < count)
            {
                ushort part = (ushort)Math.Min(count - done, LogPart);
                byte[] reply = master.Request(address, SubReadLog, ToBytes(new ushort[] { (ushort)(first + done), part }));
                if (reply == null) return false;
                all.AddRange(reply);
                done += part;
                if (reply.Length < part * 8) break;
            }
            records = all.ToArray();
            return true;
        }

        /// <summary>
        /// Asks in parts of MapPart words; a part shorter than that ends the map.
        /// </summary>
        public static bool ReadConfigOfModules(ModbusMaster master, byte address, out ushort[] map)
        {
            map = null;
            List<ushort> all = new List<ushort>();
            while (all.Count < MapMax)
            {
                byte[] reply = master.Request(address, SubReadMap, ToBytes(new ushort[] { (ushort)all.Count }));
                if (reply == null) return false;
                ushort[] words = ToWords(reply, 0);
                all.AddRange(words);
                if (words.Length < MapPart) break;
            }
            map = all.ToArray();
            return true;
        }

        public static bool WriteConfigOfModules(ModbusMaster master, byte address, ushort[] map)
        {
            int offset = 0;
            do
            {
                int part = Math.Min(map.Length - offset, MapPart);
                ushort[] words = new ushort[part];
                Array.Copy(map, offset, words, 0, part);
                byte[] data = Concat(ToBytes(new ushort[] { (ushort)offset }), ToBytes(words));
                if (master.Request(address, SubWriteMap, data) == null) return false;
                offset += part;
            }
            while (offset < map.Length);
            return true;
        }

        public static bool SendCmdToModule(ModbusMaster master, byte address, ushort[] command)
        {
            return master.Request(address, SubSendCmd, ToBytes(command)) != null;
        }
    }
}
