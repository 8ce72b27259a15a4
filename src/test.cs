/*
 * Runs one hardware check at a time on a serial port, chosen by Test.Type, and records the
 * outcome. StartTest opens the given port with fixed 8N1 settings and puts both a Modbus RTU
 * master and a slave with id 3 on it. It appends a numbered heading and a success or failure line
 * to TestLog, then releases everything in a finally block. Three of the checks detect a device as
 * master. RS485_1_2 instead listens as a slave for an expected frame. TestConstants maps each
 * type's number to the heading text for display.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Collections.ObjectModel;
using Modbus.Device;
using Modbus.Extensions.Clp;
using Modbus.Extensions.Bsh2;

namespace GatewaySvc
{
    /// <summary>
    /// The numeric values are the keys of TestTypeCollection and the values Test.Type takes.
    /// </summary>
    public enum TestType
    {
        USB = 0,
        RS485_3 = 1,
        RS485_1_2 = 2,
        RS485_4_5 = 3,
    }
    public static class TestConstants
    {
        public static readonly Dictionary<byte, string> TestTypeCollection = new Dictionary<byte, string>
        {
            {(byte)TestType.USB, "Проверка функционирования USB-порта"},
            {(byte)TestType.RS485_3, "Проверка функционирования порта RS485-3"},
            {(byte)TestType.RS485_1_2, "Проверка функционирования порта RS485-1 (RS485-2)"},
            {(byte)TestType.RS485_4_5, "Проверка функционирования порта RS485-4 (RS485-5)"},
        };
    }

    public class Test : PropertyChangedBase
    {
        /// <summary>
        /// Defaults to 0, which is TestType.USB.
        /// </summary>
        private byte _type;
        public byte Type
        {
            get { return _type; }
            set
            {
                if (value != _type)
                {
                    _type = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Type"));
                }
            }
        }
        public ObservableCollection<string> TestLog { get; set; }

        /// <summary>
        /// Numbers headings across runs of this Test instance; it starts at 1 and is never reset.
        /// </summary>
        private int _testNum = 1;
        public Test()
        {
            TestLog = new ObservableCollection<string>();
        }
        /// <summary>
        /// Returns false when the lengths differ. Otherwise it walks forward until the first
        /// mismatch and returns true only if it reached the end. {1,2,3} against {1,2,4} stops at
        /// index 2 and returns false; two empty arrays return true.
        /// </summary>
        public bool Equality(byte[] a1, byte[] b1)
        {
            if (a1.Length == b1.Length)
            {
                int i = 0;
                while ((i < a1.Length) && (a1[i] == b1[i]))
                {
                    i++;
                }
                if (i == a1.Length)
                {
                    return true;
                }
            }
            return false;
        }
        public void StartTest(string sp1, int br1)
        {
            // Returns without any log entry when no port name is set.
            if (String.IsNullOrEmpty(sp1))
            {
                return;
            }
            SerialPort port = new SerialPort();
            port.PortName = sp1;
            port.BaudRate = br1;
            port.DataBits = 8;
            port.Parity = Parity.None;
            port.StopBits = StopBits.One;
            port.ReadTimeout = 1000;
            port.WriteTimeout = 1000;
            // Opening happens before the try block, so a failure here propagates with no log entry
            // and nothing to clean up yet.
            port.Open();
            ModbusMaster master = ModbusMasterRtu.Create(port);
            ushort[] regs;
            // The slave shares the port with the master; only the RS485_1_2 check uses it.
            Modbus.Extensions.Bsh2.ModbusSlaveClp slave = Modbus.Extensions.Bsh2.ModbusSlaveClp.Create(3, port);
            try
            {
                // A Type matching no case logs nothing, but the finally block still releases the
                // port.
                switch (Type)
                {
                    case (byte)TestType.USB:
                        {
                            TestLog.Add(_testNum + ". Проверка функционирования USB-порта:");
                            _testNum++;
                            regs = ModbusMasterClp.Detect(master);
                            // Passes only when detection returns an array whose first id is
                            // nonzero.
                            if ((regs != null) && (regs[0] > 0))
                            {
                                TestLog.Add("\tРезультат: Успех");
                            }
                            else
                            {
                                TestLog.Add("\tРезультат: Провал");
                            }
                            break;
                        }
                    case (byte)TestType.RS485_3:
                        {
                            TestLog.Add(_testNum + ". Проверка функционирования порта RS485-3:");
                            _testNum++;
                            // Same detection as the USB case; only the heading differs.
                            regs = ModbusMasterClp.Detect(master);
                            if ((regs != null) && (regs[0] > 0))
                            {
                                TestLog.Add("\tРезультат: Успех");
                            }
                            else
                            {
                                TestLog.Add("\tРезультат: Провал");
                            }
                            break;
                        }
                    case (byte)TestType.RS485_1_2:
                        {
                            TestLog.Add(_testNum + ". Проверка функционирования порта RS485-1 (RS485-2):");
                            _testNum++;
                            // The expected frame, compared byte for byte against each received
                            // one.
                            byte[] ping = new byte[] { 0x03, 0x6D, 0x01, 0x06, 0x00, 0x24, 0x05, 0x0D, 0xC0, 0x01, 0xA7, 0x9E };
                            byte[] recv;
                            byte i = 3;
                            bool ret = false;
                            // With i starting at 3, this makes up to three Receive calls, each
                            // passed 5000. A null or differing frame uses up one attempt.
                            while (i-- > 0)
                            {
                                recv = ((ModbusSlave)slave).Receive(5000);
                                if ((recv != null) && Equality(recv, ping))
                                {
                                    ret = true;
                                    break;
                                }
                            }
                            if (ret)
                            {
                                TestLog.Add("\tРезультат: Успех");
                            }
                            else
                            {
                                TestLog.Add("\tРезультат: Провал");
                            }
                            break;
                        }
                    case (byte)TestType.RS485_4_5:
                        {
                            TestLog.Add(_testNum + ". Проверка функционирования порта RS485-4 (RS485-5):");
                            _testNum++;
                            // Same detection as the USB and RS485_3 cases.
                            regs = ModbusMasterClp.Detect(master);
                            if ((regs != null) && (regs[0] > 0))
                            {
                                TestLog.Add("\tРезультат: Успех");
                            }
                            else
                            {
                                TestLog.Add("\tРезультат: Провал");
                            }
                            break;
                        }
                }
            }
            finally
            {
                // Runs even when a check throws, so a heading already logged may have no result
                // line after it.
                master.Dispose();
                slave.Dispose();
                port.Close();
            }
        }
    }
}
