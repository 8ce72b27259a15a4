// Plain stand-in for the gateway device (БШ-2), which these machines do not have; not its
// firmware. It answers the program's requests on a serial port from state held in memory, with
// the frames of stubs/Modbus, in the byte order that the program's own read and write code uses.
//   dotnet run --project stubs/GatewayDevice -- PORT [--type MM|P|PP] [--baud N] [--rs485-1]
// --rs485-1: the device's RS485-1 side for the port self-test: instead of answering, it sends the
// frame that the test expects, to address 3, once a second.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using Modbus.Extensions.Bsh2;
using Modbus.Extensions.Clp;
using Modbus.Helpers;

static class Program
{
    const byte IllegalDataAddress = 2;

    static byte address = 1;
    static ushort hwType = 1;
    static int[] baudrates = { 19200, 19200, 19200, 19200, 19200 };
    static int[] timeouts = { 1000, 1000, 1000, 1000, 1000 };
    static byte pbAddress1 = 3;
    static byte pbAddress2 = 4;
    // Seconds added to the PC's clock since the last clock write.
    static long clockOffset;
    static List<ushort> map = new List<ushort>();
    static List<byte> log = new List<byte>();

    static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: GatewayDevice PORT [--type MM|P|PP] [--baud N] [--rs485-1]");
            return 1;
        }
        int baud = 19200;
        bool rs485 = false;
        for (int i = 1; i < args.Length; i++)
        {
            if (args[i] == "--type") hwType = (ushort)(Array.IndexOf(new[] { "MM", "P", "PP" }, args[++i]) + 1);
            else if (args[i] == "--baud") baud = int.Parse(args[++i]);
            else if (args[i] == "--rs485-1") rs485 = true;
        }

        SerialPort port = new SerialPort(args[0], baud, Parity.None, 8, StopBits.One);
        port.Open();
        ModbusSlaveClp slave = ModbusSlaveClp.Create(address, port);
        AddLog(1, 0);
        Console.WriteLine("GatewayDevice: " + args[0] + (rs485 ? ", RS485-1" : ", адрес " + address));

        while (rs485)
        {
            slave.Send(new byte[] { 0x03, 0x6D, 0x01, 0x06, 0x00, 0x24, 0x05, 0x0D, 0xC0, 0x01 });
            Thread.Sleep(1000);
        }
        while (true)
        {
            byte[] request = slave.Receive(1000);
            if (request == null) continue;
            byte[] data = new byte[request[3]];
            Array.Copy(request, 4, data, 0, data.Length);
            byte[] reply = Answer(request[2], data);
            if (reply == null)
            {
                slave.ReplyError(request, IllegalDataAddress);
                continue;
            }
            slave.Reply(request, reply);
            // A new address takes effect once its write is acknowledged.
            if (slave.Address != address) slave = ModbusSlaveClp.Create(address, port);
        }
    }

    static long Now()
    {
        return ModbusUtility.DateTimeToUnixTimeStamp(DateTime.Now) + clockOffset;
    }

    static ushort Swap(int value)
    {
        return ModbusUtility.ReverseBytes16((ushort)value);
    }

    /// <summary>
    /// Event record as Gateway.ReadLog decodes it: Unix time, then level 3 (Сведения), the event
    /// in bits 3-10 and its fields above.
    /// </summary>
    static void AddLog(uint ev, uint fields)
    {
        log.AddRange(BitConverter.GetBytes((uint)Now()));
        log.AddRange(BitConverter.GetBytes((3u << 1) | (ev << 3) | fields));
    }

    /// <summary>
    /// The reply's data, or null for an exception reply.
    /// </summary>
    static byte[] Answer(byte sub, byte[] data)
    {
        ushort[] words = ModbusMasterClp.ToWords(data, 0);
        switch (sub)
        {
            case ModbusMasterClp.SubDetect:
                return ModbusMasterClp.ToBytes(new ushort[] { address });
            case ModbusMasterClp.SubReadConfig:
                ushort[] value = ReadParam(data[0], data[1]);
                return value == null ? null : ModbusMasterClp.ToBytes(value);
            case ModbusMasterClp.SubWriteConfig:
                return WriteParam(data[0], data[1], ModbusMasterClp.ToWords(data, 2)) ? new byte[] { data[0], data[1] } : null;
            case ModbusMasterClp.SubReadLog:
                int first = Math.Min(words[0] * 8, log.Count);
                return log.GetRange(first, Math.Min(words[1] * 8, log.Count - first)).ToArray();
            case ModbusMasterClp.SubReadMap:
                int offset = Math.Min((int)words[0], map.Count);
                return ModbusMasterClp.ToBytes(map.GetRange(offset, Math.Min(ModbusMasterClp.MapPart, map.Count - offset)));
            case ModbusMasterClp.SubWriteMap:
                map.RemoveRange(Math.Min((int)words[0], map.Count), map.Count - Math.Min((int)words[0], map.Count));
                map.AddRange(ModbusMasterClp.ToWords(data, 2));
                return new byte[0];
            case ModbusMasterClp.SubSendCmd:
                // Module address in the high byte, control type in the low one, then the argument.
                uint module = (uint)(words[0] >> 8), control = (uint)(words[0] & 0xFF), arg = words[1];
                uint result = HasModule((byte)module) ? 1u : 0u;
                AddLog(3, ((module & 0x7F) << 11) | ((control & 3) << 19) | ((arg & 0xFF) << 21) | (result << 29));
                return new byte[0];
        }
        return null;
    }

    /// <summary>
    /// Map entries as WriteDevMap writes them: register count in the low byte and Modbus address
    /// in the high byte, the type word, then the register addresses; a zero word ends the map.
    /// </summary>
    static bool HasModule(byte module)
    {
        for (int i = 0; i < map.Count && map[i] != 0; i += 2 + (map[i] & 0xFF))
        {
            if (map[i] >> 8 == module) return true;
        }
        return false;
    }

    static ushort[] ReadParam(byte param, byte index)
    {
        if ((param == 17 || param == 18) && index > 4) return null;
        switch (param)
        {
            case 0: return new[] { Swap(226) };
            case 1: return new[] { Swap(hwType) };
            case 2: return new ushort[] { 0x0102, Swap(17) };
            case 3:
                uint date = (uint)ModbusUtility.DateTimeToUnixTimeStamp(new DateTime(2024, 1, 15));
                return new[] { ModbusUtility.LoWord(date), ModbusUtility.HiWord(date) };
            case 4: return new[] { (ushort)(address << 8) };
            case 17: return new[] { Swap(baudrates[index] >> 16), Swap(baudrates[index]) };
            case 18: return new[] { Swap(timeouts[index] >> 16), Swap(timeouts[index]) };
            case 32:
                uint now = (uint)Now();
                return new[] { ModbusUtility.LoWord(now), ModbusUtility.HiWord(now) };
            case 34: return new[] { (ushort)(log.Count / 8) };
            case 128: return new[] { (ushort)(pbAddress1 << 8) };
            case 129: return new[] { (ushort)(pbAddress2 << 8) };
        }
        return null;
    }

    /// <summary>
    /// One-byte values come in the low byte, 32-bit ones high word first; the clock low word first,
    /// as it is read.
    /// </summary>
    static bool WriteParam(byte param, byte index, ushort[] words)
    {
        if (words.Length == 0 || ((param == 17 || param == 18) && (index > 4 || words.Length < 2))) return false;
        switch (param)
        {
            case 4: address = (byte)words[0]; return true;
            case 17: baudrates[index] = (words[0] << 16) | words[1]; return true;
            case 18: timeouts[index] = (words[0] << 16) | words[1]; return true;
            case 32:
                if (words.Length < 2) return false;
                clockOffset = (uint)(words[0] | (words[1] << 16)) - ModbusUtility.DateTimeToUnixTimeStamp(DateTime.Now);
                return true;
            case 128: pbAddress1 = (byte)words[0]; return true;
            case 129: pbAddress2 = (byte)words[0]; return true;
        }
        return false;
    }
}
