/*
 * Keeps a local model of one Modbus gateway and moves it to and from the device through
 * ModbusMasterClp calls: identity, port settings, Profibus addresses, the module map, the event
 * log and the clock. LoadSettings fixes the reading order. Detection sets the address that every
 * later request uses. LoadInfo then sets the Profibus flags that LoadConfig and SaveConfig check,
 * and ReadDevMap rebuilds Modules. Each rebuild of Modules puts the gateway's own module first,
 * and any change to Modules or to a module's registers reruns UpdateInfo, which renumbers modules
 * and lays out their byte ranges. A one-second dispatcher timer polls the gateway clock until
 * Dispose stops it.
 */
namespace GatewaySvc
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Threading;
    using System.Windows.Input;

    using Modbus.Device;
    using Modbus.Extensions.Clp;
    using Modbus.Helpers;
    using System.Text;
    using System.Timers;

    /// <summary>
    /// Шлюз.
    /// </summary>
    public class Gateway : PropertyChangedBase, IDisposable
    {
        #region fields

        /// <summary>
        /// Modbus-мастер.
        /// </summary>
        private ModbusMaster _master;

        /// <summary>
        /// Текущий Modbus-адрес.
        /// </summary>
        private byte _curMbAddress;

        /// <summary>
        /// Modbus-адрес.
        /// </summary>
        private byte _mbAddress;

        /// <summary>
        /// Id.
        /// </summary>
        private ushort _devId;

        /// <summary>
        /// Тип.
        /// </summary>
        private ushort _type;

        /// <summary>
        /// Версия ПО.
        /// </summary>
        private string _swVersion = string.Empty;

        /// <summary>
        /// Дата выпуска ПО.
        /// </summary>
        private DateTime _swDate = DateTime.MinValue;

        /// <summary>
        /// Данный шлюза.
        /// </summary>
        private DateTime _timeGw = DateTime.MinValue;

        /// <summary>
        /// Данный ПК.
        /// </summary>
        private DateTime _timePC = DateTime.MinValue;

        /// <summary>
        /// Используется ли Profibus1.
        /// </summary>
        private bool _isUseProfibus1;

        /// <summary>
        /// Используется ли Profibus2.
        /// </summary>
        private bool _isUseProfibus2;
                
        /// <summary>
        /// Адрес Profibus1.
        /// </summary>
        private byte _pbAddress1;

        /// <summary>
        /// Адрес Profibus2.
        /// </summary>
        private byte _pbAddress2;

        /// <summary>
        /// Количество байтов PB-модулей.
        /// </summary>
        private ushort _numberOfBytes;

        /// <summary>
        /// Максимум байтов PB-модулей.
        /// </summary>
        private const ushort _maxNumberOfBytes = 128;

        /// <summary>
        /// Таймер.
        /// </summary>
        DispatcherTimer dispatcherTimer = new DispatcherTimer();

        #endregion

        #region properties

        /// <summary>
        /// Address the user edits and SaveConfig writes; requests keep going to _curMbAddress until
        /// that write succeeds. LoadSettings and LoadConfig set it from the device. Like every
        /// setter in this class, it raises PropertyChanged only when the value differs.
        /// </summary>
        public byte MbAddress
        {
            get { return _mbAddress; }
            set
            {
                if (value != _mbAddress)
                {
                    _mbAddress = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("MbAddress"));
                }
            }
        }

        /// <summary>
        /// Config item 0, with its two bytes swapped by LoadInfo.
        /// </summary>
        public ushort DevId
        {
            get { return _devId; }
            set
            {
                if (value != _devId)
                {
                    _devId = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("DevId"));
                }
            }
        }

        /// <summary>
        /// Config item 1, byte-swapped. LoadInfo derives the Profibus flags from it; setting Type
        /// directly leaves the flags as they are.
        /// </summary>
        public ushort Type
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

        /// <summary>
        /// Built by LoadInfo from major, minor and a four-digit build number, e.g. "1.2.0037".
        /// </summary>
        public string SwVersion
        {
            get { return _swVersion; }
            set
            {
                if (value != _swVersion)
                {
                    _swVersion = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("SwVersion"));
                }
            }
        }

        /// <summary>
        /// Stays DateTime.MinValue until config item 3 is read successfully.
        /// </summary>
        public DateTime SwDate
        {
            get { return _swDate; }
            set
            {
                if (value != _swDate)
                {
                    _swDate = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("SwDate"));
                }
            }
        }

        /// <summary>
        /// Decides whether LoadConfig reads and SaveConfig writes config item 128.
        /// </summary>
        public bool IsUseProfibus1
        {
            get { return _isUseProfibus1; }
            set
            {
                if (value != _isUseProfibus1)
                {
                    _isUseProfibus1 = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("IsUseProfibus1"));
                }
            }
        }

        /// <summary>
        /// Decides whether LoadConfig reads and SaveConfig writes config item 129.
        /// </summary>
        public bool IsUseProfibus2
        {
            get { return _isUseProfibus2; }
            set
            {
                if (value != _isUseProfibus2)
                {
                    _isUseProfibus2 = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("IsUseProfibus2"));
                }
            }
        }

        /// <summary>
        /// Taken from the high byte of config item 128 while Profibus 1 is in use; reset to 0
        /// whenever item 1 is read.
        /// </summary>
        public byte PbAddress1
        {
            get { return _pbAddress1; }
            set
            {
                if (value != _pbAddress1)
                {
                    _pbAddress1 = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("PbAddress1"));
                }
            }
        }

        /// <summary>
        /// Taken from the high byte of config item 129 while Profibus 2 is in use; reset to 0
        /// whenever item 1 is read.
        /// </summary>
        public byte PbAddress2
        {
            get { return _pbAddress2; }
            set
            {
                if (value != _pbAddress2)
                {
                    _pbAddress2 = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("PbAddress2"));
                }
            }
        }
        
        /// <summary>
        /// Gateway clock, refreshed each second by the timer through GetGwDateTime; it keeps its
        /// last value when a read fails.
        /// </summary>
        public DateTime TimeGw
        {
            get { return _timeGw; }
            set
            {
                if (value != _timeGw)
                {
                    _timeGw = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("TimeGw"));
                }
            }
        }

        /// <summary>
        /// Local clock, set on the same tick as TimeGw so the two can be shown side by side.
        /// </summary>
        public DateTime TimePC
        {
            get { return _timePC; }
            set
            {
                if (value != _timePC)
                {
                    _timePC = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("TimePC"));
                }
            }
        }
        
        /// <summary>
        /// Количество байтов PB-модулей.
        /// </summary>
        public ushort NumberOfBytes 
        { 
            // UpdateInfo recomputes this from zero on every call and raises a change for each step
            // of its running total.
            get { return _numberOfBytes; }
            set {
                if (value != _numberOfBytes)
                {
                    _numberOfBytes = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("NumberOfBytes"));
                } 
            }
        }

        /// <summary>
        /// Максимум байтов PB-модулей.
        /// </summary>
        public ushort MaxNumberOfBytes 
        { 
            // Returns the constant 128; the private setter discards any value.
            get { return _maxNumberOfBytes; }
            private set { }
        }

        /// <summary>
        /// Скорость порта.
        /// </summary>
        public ObservableCollection<int> PortBaudrates { get; set; }

        /// <summary>
        /// Тайм-аут порта.
        /// </summary>
        public ObservableCollection<int> PortTouts { get; set; }

        /// <summary>
        /// ПБР модули.
        /// </summary>
        public ObservableCollection<Module> Modules { get; set; }

        /// <summary>
        /// ReadLog fills this list; the Log list is refilled from it only in PrepareLog.
        /// </summary>
        public ObservableCollection<LogItem> ShadowLog { get; set; }

        public ObservableCollection<LogItem> Log { get; set; }

        #endregion

        #region ctor

        /// <summary>
        /// Owns the Modbus master passed in and starts talking to the device straight away:
        /// LoadSettings runs in the constructor, so building a Gateway costs a full round of reads;
        /// then the clock timer starts.
        /// </summary>
        public Gateway(ModbusMaster master)
        {
            _master = master;

            this.PortBaudrates = new ObservableCollection<int>();
            this.PortTouts = new ObservableCollection<int>();
            this.ShadowLog = new ObservableCollection<LogItem>();
            this.Log = new ObservableCollection<LogItem>();
            this.Modules = new ObservableCollection<Module>();
            // Subscribed before the first module is added, so that very add already runs
            // UpdateInfo.
            this.Modules.CollectionChanged += Modules_CollectionChanged;

            // The gateway's own module goes in first; UpdateInfo gives it bytes 0-1.
            this.AddGatewayRegister();
            // When detection fails, LoadSettings returns at once and the model keeps its defaults,
            // including empty port lists.
            LoadSettings();

            this.dispatcherTimer.Tick += dispatcherTimer_Tick;
            this.dispatcherTimer.Interval = TimeSpan.FromSeconds(1);
            // The DispatcherTimer belongs to the dispatcher of the thread that created this
            // object, so ticks and their Modbus reads run on that thread.
            this.dispatcherTimer.Start();
        }

        #endregion

        public void Dispose()
        {
            // Only stops the clock polling; nothing else is released here.
            this.dispatcherTimer.Stop();
        }

        private void Modules_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Any add, removal, replacement or clear of modules recomputes numbering and byte
            // layout.
            this.UpdateInfo();
        }

        /// <summary>
        /// Обновление информации.
        /// </summary>
        public void UpdateInfo()
        {
            // Numbering restarts at 1 and the byte count at 0 on each call, so the result depends
            // only on the current order. Example: the gateway module takes bytes 0-1 (count 2);
            // the next module gets position "2" and count 3; its register whose entry has 2
            // addresses gets "3 - 6" and the count becomes 7.
            byte id = 1;
            NumberOfBytes = 0;
            foreach (var item in Modules)
            {
                if (item is GatewayMod)
                {
                    item.Id = id++;
                    // The gateway module's range is the fixed text "0 - 1" and counts as 2 bytes.
                    item.BytePosition = "0 - 1";
                    NumberOfBytes += 2;
                }
                else
                {
                    item.Id = id++;
                    item.BytePosition = NumberOfBytes.ToString();
                    // The module itself takes one byte before its registers.
                    NumberOfBytes++;
                    foreach (var reg in item.Registers)
                    {
                        reg.BytePosition = NumberOfBytes.ToString();
                        int s = 0;
                        // A register whose address is not in RegCollection gets only a start
                        // position and adds no bytes.
                        if (reg.RegCollection.ContainsKey(reg.Address))
                        {
                            s = reg.RegCollection[reg.Address].Address.Count * 2;
                            reg.BytePosition += (" - " + (s + NumberOfBytes - 1).ToString());
                        }
                        NumberOfBytes += (ushort)s;
                    }
                }
            }
        }

        /// <summary>
        /// Добавление Регистра.
        /// </summary>
        public void AddGatewayRegister()
        {
            Module mod = new GatewayMod(0, this);
            this.Modules.Add(mod);
        }

        /// <summary>
        /// Добавление ПБР-модуля.
        /// </summary>
        public void AddPbr()
        {
            // The id given here is provisional: the Add below triggers UpdateInfo, which renumbers
            // every module in list order.
            byte id = (byte)(this.Modules.Count + 1);

            this.Modules.Add(new Pbr(id, this));
        }

        /// <summary>
        /// Удаление ПБР-модуля.
        /// </summary>
        public void RemovePbr(Pbr pbr)
        {
            // Clearing the registers first runs UpdateInfo while the module is still listed; the
            // Remove then runs it again without the module.
            pbr.RemoveAllRegisters();
            this.Modules.Remove(pbr);
        }

        /// <summary>
        /// Удаление всех ПБР-модулей.
        /// </summary>
        public void RemoveAllPbrs()
        {
            // Each module's registers are cleared, then the list itself; the gateway module is
            // recreated afterwards so the list does not stay without it.
            foreach (var item in Modules)
            {
                item.RemoveAllRegisters();
            }
            this.Modules.Clear();

            AddGatewayRegister();
        }
       

        public void LoadSettings()
        {
            // A null result means no device was detected; nothing is read and every property keeps
            // its previous value.
            ushort[] info = ModbusMasterClp.Detect(_master);

            if (info == null) return;

            // The low byte of the first detection word is taken as the device address.
            MbAddress = (byte)(info[0] & 0xff);

            // _curMbAddress is where requests are sent; every following read uses it.
            _curMbAddress = MbAddress;

            // Order matters: LoadInfo sets the Profibus flags LoadConfig checks, and LoadConfig
            // may change the address ReadDevMap then uses.
            LoadInfo();

            LoadConfig();

            ReadDevMap();
        }
        
        public void LoadInfo()
        {
            ushort[] result;
            // Each item is read on its own; a failed read leaves its property unchanged and the
            // remaining reads still run. Values are byte-swapped with ReverseBytes16 before use.
            if (ModbusMasterClp.ReadConfig(_master, _curMbAddress, 0, out result)) DevId = ModbusUtility.ReverseBytes16(result[0]);
            
            if (ModbusMasterClp.ReadConfig(_master, _curMbAddress, 1, out result))
            {
                Type = ModbusUtility.ReverseBytes16(result[0]);
                // Flags and addresses are cleared first, so an unrecognised type leaves both
                // Profibus channels off.
                IsUseProfibus1 = false;
                PbAddress1 = 0;
                IsUseProfibus2 = false;
                PbAddress2 = 0;
                switch (Type)
                {
                    case (ushort)GatewayType.kGwHwVerMM:
                        break;

                    case (ushort)GatewayType.kGwHwVerP:
                        IsUseProfibus1 = true;
                        break;

                    case (ushort)GatewayType.kGwHwVerPP:
                        IsUseProfibus1 = true;
                        IsUseProfibus2 = true;
                        break;

                    default:
                        break;
                }

            }

            if (ModbusMasterClp.ReadConfig(_master, _curMbAddress, 2, out result))
            { 
                // The first word is split into major (high byte) and minor (low byte) without
                // swapping; the second word is swapped and padded to four digits. Example: 0x0102
                // and a swapped second word of 37 give "1.2.0037".
                SwVersion = ((result[0] & 0xFF00) >> 8).ToString() + "." + (result[0] & 0xFF).ToString() + "." + ModbusUtility.ReverseBytes16(result[1]).ToString("D4");
            }

            if (ModbusMasterClp.ReadConfig(_master, _curMbAddress, 3, out result))
            {
                // Two words form a Unix timestamp, low word first: words 0x0000 and 0x0001 give
                // 65536 seconds.
                uint swDateUnix = (uint)(result[0] | (result[1] << 16));
                SwDate = ModbusUtility.UnixTimeStampToDateTime(swDateUnix);
            }
        }

        public void LoadConfig()
        {
            ushort[] result;
            if (ModbusMasterClp.ReadConfig(_master, _curMbAddress, 4, out result)) 
            {
                // Here the address comes from the high byte of item 4, and the following requests
                // switch to it.
                MbAddress = (byte)(result[0] >>8);
                _curMbAddress = MbAddress;
            }

            this.PortBaudrates.Clear();
            // A -1 is added before each read so index i exists; it stays as the value of any port
            // whose read failed. The list ends with five entries either way.
            for (int i = 0; i < 5; i++)
            {
                this.PortBaudrates.Add(-1);
                if (ModbusMasterClp.ReadConfig(_master, _curMbAddress, 17, (byte)i, ref result))
                {
                    // Two swapped words form the value, high word first. Example: swapped words
                    // 0x0001 and 0xC200 give 115200.
                    this.PortBaudrates[i] = (ModbusUtility.ReverseBytes16(result[0]) << 16) | (ModbusUtility.ReverseBytes16(result[1]));
                }
            }

            this.PortTouts.Clear();
            for (int i = 0; i < 5; i++)
            {
                this.PortTouts.Add(-1);
                if (ModbusMasterClp.ReadConfig(_master, _curMbAddress, 18, (byte)i, ref result))
                {                    
                    this.PortTouts[i] = (ModbusUtility.ReverseBytes16(result[0]) << 16) | (ModbusUtility.ReverseBytes16(result[1]));
                }
            }


            // Item 128 is read only when the type enables Profibus 1; otherwise PbAddress1 is left
            // as it is.
            if (IsUseProfibus1 && ModbusMasterClp.ReadConfig(_master, _curMbAddress, 128, out result))
            {
                PbAddress1 = (byte)(result[0] >> 8);
            }

            if (IsUseProfibus2 && ModbusMasterClp.ReadConfig(_master, _curMbAddress, 129, out result))
            {
                PbAddress2 = (byte)(result[0] >> 8);
            }
        }
        
        public void SaveSettings()
        {

        }

        public bool SaveConfig()
        {
            // Returns false at the first failed write; items after it are not written, while those
            // before it stay written.
            ushort[] data = new ushort[1];
            data[0] = MbAddress;
            // The new address is written to the old one, and only after that succeeds do later
            // writes go to the new address.
            if (!ModbusMasterClp.WriteConfig(_master, _curMbAddress, 4, data)) return false;
            _curMbAddress = MbAddress;

            // Resize keeps the existing element, so data now holds two words for each 32-bit
            // value.
            Array.Resize(ref data, 2);
            // Needs five entries in each port list, as LoadConfig leaves them; with fewer the
            // indexer throws. A -1 entry goes out as 0xFFFF, 0xFFFF.
            for (int i = 0; i < 5; i++)
            {
                // Each value is split into a high and a low word, and the high word is sent first.
                ushort hiWord = (ushort)((PortBaudrates[i] & 0xFFFF0000) >> 16);
                ushort loWord = (ushort)(PortBaudrates[i] & 0xFFFF);
                data[0] = hiWord;
                data[1] = loWord;
                if (!ModbusMasterClp.WriteConfig(_master, _curMbAddress, 17, (byte)i, data)) return false;
            }

            for (int i = 0; i < 5; i++)
            {
                ushort hiWord = (ushort)((PortTouts[i] & 0xFFFF0000) >> 16);
                ushort loWord = (ushort)(PortTouts[i] & 0xFFFF);
                data[0] = hiWord;
                data[1] = loWord;
                if (!ModbusMasterClp.WriteConfig(_master, _curMbAddress, 18, (byte)i, data)) return false;
            }

            // Profibus addresses are written only for channels the type enables.
            if (IsUseProfibus1)
            {
                Array.Resize(ref data, 1);
                data[0] = PbAddress1;
                if (!ModbusMasterClp.WriteConfig(_master, _curMbAddress, 128, data)) return false;
            }

            if (IsUseProfibus2)
            {
                Array.Resize(ref data, 1);
                data[0] = PbAddress2;
                if (!ModbusMasterClp.WriteConfig(_master, _curMbAddress, 129, data)) return false;
            }

            return true;
        }

        /// <summary>
        /// One 8-byte log entry: a Unix time and a packed parameter word.
        /// </summary>
        private class LogRecord
        {
            public uint UTime { get; set; }
            public uint Param { get; set; }
        }
        
        public void ReadLog()
        {
            byte[] log;
            ushort[] logNUsedItems;

            ushort numberOfItems = 1;

            // Item 34 gives the number of used entries; if it cannot be read, one entry is
            // requested.
            if (ModbusMasterClp.ReadConfig(_master, _curMbAddress, 34, out logNUsedItems)) numberOfItems = logNUsedItems[0];

            // On a failed read ShadowLog keeps its previous entries.
            if (ModbusMasterClp.ReadLog(_master, _curMbAddress, 0, numberOfItems, out log))
            {
                this.ShadowLog.Clear();

                uint id = 1;
                // Entries are 8 bytes each, time then parameter, each read by BitConverter in the
                // machine's byte order.
                for (int i = 0; i < log.Length; i += 8)
                {
                    LogRecord record = new LogRecord();
                    record.UTime = BitConverter.ToUInt32(log, i);
                    record.Param = BitConverter.ToUInt32(log, i + 4);

                    LogItem item = new LogItem();
                    item.Id = id++;
                    item.Time = ModbusUtility.UnixTimeStampToDateTime(record.UTime);
                    // Fields are cut out by a left shift then a right shift: bit 0 is the type,
                    // bits 1-2 the level, bits 3-10 the event code. Example: Param 0x13 gives type
                    // 1, level 1, event 2.
                    item.Type = (record.Param << 31) >> 31;
                    item.Level = (record.Param << 29) >> 30;
                    item.Event = (record.Param << 21) >> 24;
                    StringBuilder description = new StringBuilder();
                    switch (item.Event)
                    {
                        case 2:
                            // For event 2, bits 11-18 hold the cause; an unlisted value leaves
                            // only the label in the description.
                            uint source = (record.Param << 13) >> 24;

                            description.Append("Причина: ");
                            switch (source)
                            {
                                case 1:
                                    description.Append("Brownout reset");
                                    break;
                                case 2:
                                    description.Append("Pin reset");
                                    break;
                                case 3:
                                    description.Append("Power-on reset");
                                    break;
                                case 4:
                                    description.Append("Software reset");
                                    break;
                                case 5:
                                    description.Append("Independent watchdog reset");
                                    break;
                                case 6:
                                    description.Append("Window watchdog reset");
                                    break;
                                case 7:
                                    description.Append("Low power reset");
                                    break;
                            }
                            break;

                        case 3:
                            // For event 3, bits 11-17 hold the device address, bits 19-20 the
                            // control type, bits 21-28 the argument and bit 29 the result.
                            uint addr = (record.Param << 14) >> 25;
                            uint type = (record.Param << 11) >> 30;
                            uint arg = (record.Param << 3) >> 24;
                            uint result = (record.Param << 2) >> 31;
                            description.Append("Адрес: ");
                            description.Append(addr.ToString());
                            description.Append("; ");
                            description.Append("Тип управления: ");
                            switch (type)
                            {
                                case 1:
                                    description.Append("дискретное; ");
                                    description.Append("Аргумент: ");
                                    // Unlisted arguments add nothing after the label.
                                    switch (arg)
                                    {
                                        case 1:
                                            description.Append("Открыть; ");
                                            break;
                                        case 2:
                                            description.Append("Стоп; ");
                                            break;
                                        case 3:
                                            description.Append("Закрыть; ");
                                            break;
                                    }
                                    break;
                                case 2:
                                    description.Append("по положению; ");
                                    description.Append("Аргумент: ");
                                    description.Append(arg.ToString());
                                    description.Append("; ");
                                    break;
                                case 3:
                                    description.Append("по скорости; ");
                                    description.Append(arg.ToString());
                                    description.Append("; ");
                                    break;
                            }
                            description.Append("Результат: ");
                            switch (result)
                            {
                                case 0:
                                    description.Append("Провал; ");
                                    break;
                                case 1:
                                    description.Append("Успех; ");
                                    break;
                            }
                            break;

                        // Event 1 and any code without a case get an empty description; the text
                        // for the code itself comes from LogItem.Event.
                        case 1:
                            break;
                    }
                    item.Description = description.ToString();
                    this.ShadowLog.Add(item);
                }
            }
        }

        public void PrepareLog()
        {
            // Copies the entries of ShadowLog into the bound Log list.
            this.Log.Clear();
            foreach (var item in ShadowLog)
            {
                this.Log.Add(item);
            }
        }

        private bool CheckConsistency()
        {
            // Every module other than the gateway one is cast to Pbr; the first address outside
            // 1-239 shows an error and stops the check.
            foreach (Module module in Modules)
                if (!(module is GatewayMod))
                {
                    if (((Pbr)module).MbAddress < 1 || ((Pbr)module).MbAddress > 239)
                    {
                        MessageBox.Show("Имеются модули с недопустимым Modbus адресом.\nДопустимый диапазон 1-239.", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return false;
                    }
                }

            return true;
        }

        public void WriteDevMap()
        {
            try
            {
                // Nothing is sent when any address is out of range.
                if (!CheckConsistency()) return;

                // At most 256 words are written; more entries than that throw, and the error is
                // shown.
                ushort[] result = new ushort[256];
                ushort pos = 0;

                foreach (Module module in Modules)
                    if (!(module is GatewayMod))
                    {
                        // After the check above this holds for every Pbr.
                        if (((Pbr)module).MbAddress > 0)
                        {
                            var regs = ((Pbr)module).GetRegistersAddresses();
                            // Each module adds a header word with the register count in the low
                            // byte and the address in the high byte (on a little-endian machine),
                            // a word with 1 low and the type high, then its register addresses;
                            // ReadDevMap reads the same layout. Example: address 5, type 2,
                            // registers 100 and 101 give 0x0502, 0x0201, 100, 101.
                            byte[] addrBytes = { (byte)regs.Count, ((Pbr)module).MbAddress };
                            result[pos++] = BitConverter.ToUInt16(addrBytes, 0);
                            byte[] typeBytes = { 1, ((Pbr)module).Type };
                            result[pos++] = BitConverter.ToUInt16(typeBytes, 0);
                            foreach (var reg in regs)
                                result[pos++] = reg;
                        }
                    }

                // Trimmed to the words actually filled; with no Pbr modules an empty map is sent.
                Array.Resize(ref result, pos);

                // Sent to the device's current address, not to one edited and not yet written.
                if (!ModbusMasterClp.WriteConfigOfModules(_master, _curMbAddress, result))
                    MessageBox.Show("Не удалось записать карту устройств.", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            catch (System.IO.IOException)
            {
                MessageBox.Show("Не удалось записать карту устройств.", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            catch
            { 
                MessageBox.Show("Не удалось записать карту устройств.", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        public void ReadDevMap()
        {
            try
            {
                ushort[] result;
                // On a failed read the current modules stay as they are.
                if (!ModbusMasterClp.ReadConfigOfModules(_master, _curMbAddress, out result)) return;

                // Clearing and re-adding each run UpdateInfo; the gateway module goes back in
                // first.
                Modules.Clear();
                this.AddGatewayRegister();
                int i = 0, j = 0;
                while (i < result.Length)
                {
                    // A zero header word ends the map, as does the end of the array.
                    if (result[i] == 0)
                        break;

                    // Same header layout WriteDevMap writes: address in the high byte, register
                    // count in the low byte.
                    byte mbAddr = (byte)((result[i] & 0xff00) >> 8);
                    int numOfRegs = result[i++] & 0x00ff;
                    // Reads the second header word. A map that ends right after the first one
                    // throws, and the catch shows the error but clears nothing back.
                    byte type = (byte)((result[i++] & 0xff00) >> 8);

                    // j gives a zero-based id, which the Add below replaces through UpdateInfo.
                    Pbr pbr = new Pbr((byte)j, type, mbAddr, this);

                    // Cleared so the module holds only the registers taken from the map.
                    pbr.RemoveAllRegisters();

                    int reg = 0;
                    while (reg < numOfRegs)
                    {
                        // AddRegister takes the word at i and returns how many words it used; both
                        // counters advance by that, so a register spanning two words skips the
                        // next address word.
                        int numOfCells = pbr.AddRegister(result[i]);
                        reg += numOfCells;
                        i += numOfCells;
                    }
                    Modules.Add(pbr);

                    j++;
                }
            }
            catch (System.IO.IOException)
            {
                MessageBox.Show("Не удалось прочитать карту устройств.", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            catch
            {
                MessageBox.Show("Не удалось прочитать карту устройств.", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }


        /// <summary>
        /// Decides which of the two commands the next call sends.
        /// </summary>
        bool _secondCmdNext;
        public void SendCmdToModule()
        {            
            ushort[] data = new ushort[2];
            // The first word is a fixed value; the second alternates 1, 2, 1, and so on, starting
            // with 1.
            data[0] = 19713;
            if (!_secondCmdNext) 
            {
                data[1] = 1;
                _secondCmdNext = true;
            }
            else
            { 
                data[1] = 2;
                _secondCmdNext = false;
            }
            ModbusMasterClp.SendCmdToModule(_master, _curMbAddress, data);            
        }


        public void GetGwDateTime()
        {
            ushort[] time;                
            // Item 32 holds the clock as a Unix time, low word first; a failed read leaves TimeGw
            // as it was.
            if (!ModbusMasterClp.ReadConfig(_master, _curMbAddress, 32, out time)) return;
            // Any exception from combining or converting the value is caught, and TimeGw keeps its
            // last value.
            try
            {
                uint tt = (uint)(time[0] | (time[1] << 16));
                this.TimeGw = ModbusUtility.UnixTimeStampToDateTime(tt);
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Runs each second on the timer started in the constructor: reads both clocks.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e) 
        {
            this.GetGwDateTime();
            this.TimePC = DateTime.Now;
            // Makes WPF re-query CanExecute for its commands, so bound controls follow the state
            // at least once a second.
            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }

        public void SyncDateTime()
        {            
            ushort[] time = new ushort[2];
            // The current local time becomes a Unix timestamp and is written to item 32, the same
            // item GetGwDateTime reads.
            uint t = (uint)ModbusUtility.DateTimeToUnixTimeStamp(DateTime.Now.ToLocalTime());
            // The low word goes first, as GetGwDateTime reads it.
            time[0] = ModbusUtility.LoWord(t);
            time[1] = ModbusUtility.HiWord(t);
            ModbusMasterClp.WriteConfig(_master, _curMbAddress, 32, time);            
        }
    }
}
