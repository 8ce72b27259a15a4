/*
 * Main is the view-model behind the main window. Its constructor shows MainView bound to itself,
 * creates a Test, lists the serial ports and picks the first one. PortOpen(true) opens the chosen
 * port and wraps it in a Modbus RTU master in _master. FindDevice and ConnectToDevice both use
 * that master, so they need a successful open first. FindDevice turns what it detects into a
 * display name in FoundDevices, and ConnectToDevice builds a Gateway over the same master.
 * DisconnectFromDevice and PortOpen(false) tear this down in reverse order. StartTest works
 * separately, on its own port settings.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using System.IO.Ports;
using Modbus.Device;
using Modbus.Extensions.Clp;
using Modbus.Helpers;

namespace GatewaySvc
{
    public class Main : PropertyChangedBase
    {
        #region Public properties
        /// <summary>
        /// Like every property in this class, the setter raises PropertyChanged only when the value
        /// differs. For the List properties that is a reference comparison, so the code assigns a
        /// new list instance to make the view refresh.
        /// </summary>
        private string _title = "GatewaySvc";
        public string Title
        {
            get { return _title; }
            private set
            {
                if (value != _title)
                {
                    _title = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Title"));
                }
            }
        }

        /// <summary>
        /// Replaced wholesale by UpdateAvailableSerialPortNames; the constructor chooses
        /// SerialPortName from it.
        /// </summary>
        private List<string> _availableSerialPortNames;
        public List<string> AvailableSerialPortNames
        {
            get { return _availableSerialPortNames; }
            private set
            {
                if (value != _availableSerialPortNames)
                {
                    _availableSerialPortNames = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("AvailableSerialPortNames"));
                }
            }
        }

        private string _serialPortName;
        public string SerialPortName
        {
            get { return _serialPortName; }
            set
            {
                if (value != _serialPortName)
                {
                    _serialPortName = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("SerialPortName"));
                }
            }
        }

        /// <summary>
        /// Starts at 19200 and is read by PortOpen(true) when it configures the port.
        /// </summary>
        private int _baudrate = 19200;
        public int BaudRate
        {
            get { return _baudrate; }
            set
            {
                if (value != _baudrate)
                {
                    _baudrate = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("BaudRate"));
                }
            }
        }

        /// <summary>
        /// Holds at most one name, built by FindDevice. It is reset to a new empty list when the
        /// port closes or the device is disconnected.
        /// </summary>
        private List<string> _foundDevices;
        public List<string> FoundDevices
        {
            get { return _foundDevices; }
            private set
            {
                if (value != _foundDevices)
                {
                    _foundDevices = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("FoundDevices"));
                }
            }
        }



        /// <summary>
        /// Set by PortOpen: true after a successful open, false after a close or after any failure.
        /// </summary>
        private bool _isPortOpened;
        public bool IsPortOpened
        {
            get { return _isPortOpened; }
            set
            {
                if (value != _isPortOpened)
                {
                    _isPortOpened = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("IsPortOpened"));
                }
            }
        }

        private bool _isConnected;
        public bool IsConnected
        {
            get { return _isConnected; }
            set
            {
                if (value != _isConnected)
                {
                    _isConnected = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("IsConnected"));
                }
            }
        }

        /// <summary>
        /// Created by ConnectToDevice over _master. DisconnectFromDevice disposes it but leaves the
        /// reference in the property.
        /// </summary>
        private Gateway _gw;
        public Gateway Gw
        {
            get { return _gw; }
            set
            {
                if (value != _gw)
                {
                    _gw = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Gw"));
                }
            }
        }
        #endregion

        #region Port stuff
        /// <summary>
        /// Both are null until PortOpen(true) succeeds. Calling PortOpen(false) before that ends in
        /// its catch block and returns false.
        /// </summary>
        ModbusMaster _master;
        SerialPort _port;
        #endregion

        #region Test Properties
        private Test _test;
        public Test Test
        {
            get { return _test; }
            set
            {
                if (value != _test)
                {
                    _test = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Test"));
                }
            }
        }

        /// <summary>
        /// Port settings used only by StartTest; they are independent of SerialPortName and
        /// BaudRate.
        /// </summary>
        private string _testSerialPortName1;
        public string TestSerialPortName1
        {
            get { return _testSerialPortName1; }
            set
            {
                if (value != _testSerialPortName1)
                {
                    _testSerialPortName1 = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("TestSerialPortName1"));
                }
            }
        }

        private int _testBaudrate1 = 19200;
        public int TestBaudRate1
        {
            get { return _testBaudrate1; }
            set
            {
                if (value != _testBaudrate1)
                {
                    _testBaudrate1 = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("TestBaudRate1"));
                }
            }
        }
        #endregion

        /// <summary>
        /// The window is shown before Test and the port list exist, so its bindings receive those
        /// values through change notifications. SerialPortName is still null here, so the first
        /// available port is chosen: with COM3 and COM5 present it becomes COM3. With no ports it
        /// stays null.
        /// </summary>
        public Main()
        {
            MainView mw = new MainView(this);
            mw.Show();
            this.Test = new Test();
            UpdateAvailableSerialPortNames();
            if (String.IsNullOrWhiteSpace(this.SerialPortName) || !AvailableSerialPortNames.Contains(this.SerialPortName))
            {
                if (AvailableSerialPortNames.Count != 0)
                {
                    this.SerialPortName = AvailableSerialPortNames[0];
                }
            }
            // BaudRate already equals 19200, so this raises no notification.
            BaudRate = 19200;
        }

        public void StartTest()
        {
            // Test opens, uses and closes its own port, separate from _port.
            this.Test.StartTest(TestSerialPortName1, TestBaudRate1);
        }

        #region Port methods
        /// <summary>
        /// With state true, opens the port as 8N1 with 1000 ms read and write timeouts and creates
        /// the RTU master on it. With state false, closes everything. Returns whether the step
        /// succeeded. Any exception, for example a busy or unknown port name, leaves IsPortOpened
        /// false and returns false. A failed open can leave _port holding an unopened SerialPort.
        /// </summary>
        public bool PortOpen(bool state)
        {
            bool ret;
            if (state)
            {
                try
                {
                    _port = new SerialPort();
                    _port.PortName = this.SerialPortName;
                    _port.BaudRate = this.BaudRate;
                    _port.DataBits = 8;
                    _port.Parity = Parity.None;
                    _port.StopBits = StopBits.One;
                    _port.ReadTimeout = 1000;
                    _port.WriteTimeout = 1000;
                    _port.Open();
                    _master = ModbusMasterRtu.Create(_port);
                    this.IsPortOpened = true;
                    ret = true;
                }
                catch (System.Exception)
                {
                    this.IsPortOpened = false;
                    ret = false;
                }
            }
            else
            {
                try
                {
                    FoundDevices = new List<string>();
                    // The gateway is disposed before the master it was built on, and the master
                    // before the port underneath it.
                    DisconnectFromDevice();
                    _master.Dispose();
                    _port.Close();
                    this.IsPortOpened = false;
                    ret = true;
                }
                catch (System.Exception)
                {
                    this.IsPortOpened = false;
                    ret = false;
                }
            }
            return ret;
        }
        public void UpdateAvailableSerialPortNames()
        {
            // A new list instance is needed so the setter's reference check sees a change.
            AvailableSerialPortNames = new List<string>(SerialPort.GetPortNames());
        }
        #endregion

        #region Device methods
        /// <summary>
        /// Detection runs over the already opened master. A null result means nothing was found,
        /// and the list stays empty. The first id returned, truncated to a byte, is used as the
        /// slave address for the two config reads. If config 0 reads successfully but its
        /// byte-reversed value is not 226, the method stops with no device listed. If that read
        /// fails, the check is skipped. Config 1 picks the name suffix. For example, kGwHwVerP
        /// gives "БШ-2П", while a failed read or an unknown type keeps "БШ-2".
        /// </summary>
        public void FindDevice()
        {
            FoundDevices = new List<string>();
            ushort[] ids = ModbusMasterClp.Detect(_master);
            if (ids == null) {
                return;
            }
            byte myID = (byte)ids[0];
            string res = "БШ-2";
            ushort[] regs;
            if (ModbusMasterClp.ReadConfig(_master, myID, 0, out regs))
            {
                if (ModbusUtility.ReverseBytes16(regs[0]) != 226)
                {
                    return;
                }
            }
            if (ModbusMasterClp.ReadConfig(_master, myID, 1, out regs))
            {
                switch ((GatewayType)ModbusUtility.ReverseBytes16(regs[0]))
                {
                    case GatewayType.kGwHwVerMM:
                        {
                            res += "ММ";
                            break;
                        }
                    case GatewayType.kGwHwVerP:
                        {
                            res += "П";
                            break;
                        }
                    case GatewayType.kGwHwVerPP:
                        {
                            res += "ПП";
                            break;
                        }
                }
            }
            // Filled before it is set, so the change notice carries the device.
            FoundDevices = new List<string>() { res };
        }
        public void ConnectToDevice()
        {
            // Builds a new Gateway on each call; an earlier Gw is not disposed here.
            Gw = new Gateway(_master);
            IsConnected = true;
        }
        /// <summary>
        /// Works with no gateway as well: it only clears the connection flag and the found-device
        /// list.
        /// </summary>
        public void DisconnectFromDevice()
        {
            if (this.Gw != null)
            {
                this.Gw.Dispose();
            }
            IsConnected = false;
            FoundDevices = new List<string>();
        }
        #endregion
    }
}
