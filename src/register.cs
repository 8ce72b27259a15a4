/*
 * RegisterDescription is one catalogue entry: the Modbus addresses it spans plus its descriptive
 * texts. Register selects one entry by key from the catalogue for its Pbr's type, so Address is a
 * catalogue key rather than a raw Modbus address. Changing Address checks the size difference
 * against the byte budget of the Pbr's Parent and reverts on overflow. Otherwise it calls the
 * Pbr's UpdateInfo, which forwards to the gateway.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Collections.Generic;
using System.ComponentModel;

namespace GatewaySvc
{
    public class RegisterDescription
    {
        /// <summary>
        /// Its Count times sizeof(ushort) is the entry's size in bytes, as used by the
        /// Register.Address setter.
        /// </summary>
        public List<ushort> Address { get; set; }
        public string Type { get; set; }
        public string ShortDescription { get; set; }
        public string Description { get; set; }
        public RegisterDescription(List<ushort> address, string type, string shortDescription, string description)
        {
            Address = address;
            Type = type;
            ShortDescription = shortDescription;
            Description = description;
        }
    }
    public class Register : PropertyChangedBase
    {
        /// <summary>
        /// Constructors assign the dictionary instance held in PbrConstants.PbrRegCollection, not a
        /// copy.
        /// </summary>
        private Dictionary<ushort, RegisterDescription> _regCollection = new Dictionary<ushort, RegisterDescription>();
        public Dictionary<ushort, RegisterDescription> RegCollection
        {
            get { return _regCollection; }
            set
            {
                if (value != _regCollection)
                {
                    _regCollection = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("RegCollection"));
                }
            }
        }

        private Pbr _parent;
        public Pbr Parent
        {
            get { return _parent; }
            // Assignments are ignored; _parent is set only by the constructors.
            private set { }
        }

        private string _bytePosition = string.Empty;
        public string BytePosition
        {
            get { return _bytePosition; }
            set
            {
                if (value != _bytePosition)
                {
                    _bytePosition = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("BytePosition"));
                }
            }
        }

        private ushort _address;
        /// <summary>
        /// Both the old and new keys must exist in RegCollection, or the indexer throws. Growth is
        /// checked against the budget. For example, going from a one-address entry (2 bytes) to a
        /// two-address entry (4 bytes) adds 2 bytes: at NumberOfBytes 30 with a maximum of 32 this
        /// is accepted, but at 31 it is rejected. Shrinking or same-size changes always pass. On
        /// rejection the field briefly holds the new value until the deferred restore runs.
        /// </summary>
        public ushort Address
        {
            get { return _address; }
            set
            {
                ushort origValue = _address;
                if (value != _address)
                {
                    _address = value;
                    int prevRegSize = RegCollection[origValue].Address.Count * sizeof(ushort);
                    int selectRegSize = RegCollection[value].Address.Count * sizeof(ushort);
                    if (selectRegSize > prevRegSize)
                    {
                        int differenceOfNumberOfBytes = selectRegSize - prevRegSize;
                        if ((_parent.Parent.NumberOfBytes + differenceOfNumberOfBytes) > _parent.Parent.MaxNumberOfBytes)
                        {
                            MessageBox.Show("Выбранный регистр не поместится в конфигурацию.\nБудет выбран текущий регистр.", "Внимание",
                                MessageBoxButton.OK, MessageBoxImage.Information);


                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new System.Action(delegate
                            {
                                _address = origValue;
                                OnPropertyChanged(new PropertyChangedEventArgs("Address"));
                            }));

                            return;
                        }
                    }

                    OnPropertyChanged(new PropertyChangedEventArgs("Address"));
                    // When called from the three-argument constructor, this runs before the Pbr
                    // has added this register to its list.
                    _parent.UpdateInfo();
                }
            }
        }

        /// <summary>
        /// For a module that is not a Pbr, _parent becomes null. The PbrType2i catalogue is used
        /// regardless of the module's type.
        /// </summary>
        public Register(Module parent)
        {
            if (parent == null)
            {
                throw new System.ArgumentNullException("parent");
            }
            // Stays null for the gateway's own module, which is not a Pbr.
            _parent = parent as Pbr;
            RegCollection = PbrConstants.PbrRegCollection[PbrConstants.PbrType2i];
            // This equals the default 0, so the setter skips its body: no size check runs,
            // UpdateInfo is not called and the null _parent is not dereferenced.
            Address = 0x0000;
        }
        /// <summary>
        /// Maps a raw Modbus address to the first catalogue entry, in enumeration order, whose
        /// address list contains it. For example, raw 0x11 inside an entry with key 5 listing
        /// {0x10, 0x11} selects key 5. With no match, Address stays 0.
        /// </summary>
        public Register(ushort address, Pbr parent, byte pbrType)
        {
            if (parent == null)
            {
                throw new System.ArgumentNullException("parent");
            }
            _parent = parent;
            if (PbrConstants.PbrRegCollection.ContainsKey(pbrType))
            {
                RegCollection = PbrConstants.PbrRegCollection[pbrType];
                foreach (KeyValuePair<ushort, RegisterDescription> reg in RegCollection)
                {
                    foreach (ushort addr in reg.Value.Address)
                    {
                        if (addr == address)
                        {
                            Address = reg.Key;
                            return;
                        }
                    }
                }
            }
            else
            {
                // Unknown type gives an empty collection, so GetNumberOfRegisters returns 0 for
                // such registers.
                RegCollection = new Dictionary<ushort, RegisterDescription>();
            }
        }

        public void Remove()
        {
            _parent.RemoveRegister(this);
        }
        /// <summary>
        /// Number of Modbus registers the selected entry spans, or 0 when the key is missing from
        /// RegCollection.
        /// </summary>
        public int GetNumberOfRegisters()
        {
            RegisterDescription value;
            if (RegCollection.TryGetValue(Address, out value))
            {
                return value.Address.Count;
            }
            return 0;
        }
    }
}
