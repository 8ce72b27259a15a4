/*
 * Pbr is a module of a Gateway that has a Modbus address, a type byte and a list of Register
 * entries. Each register's catalogue depends on the Pbr's type. Changing Type therefore discards
 * every register and adds a single default one. When the user changes it, they are asked to
 * confirm first. The four-argument constructor sets isInitialization to skip that prompt while
 * restoring stored values. GetRegistersAddresses flattens the Modbus addresses of every register's
 * selected catalogue entry into one list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace GatewaySvc
{
    public class Pbr : Module
    {
        /// <summary>
        /// True only inside the four-argument constructor, so setting Type there neither prompts
        /// nor can be refused.
        /// </summary>
        private bool isInitialization = false;

        private byte _mbAddress;
        public byte MbAddress
        {
            get { return _mbAddress; }
            set
            {
                if (value != _mbAddress)
                {
                    _mbAddress = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("MbAddress"));
                }
            }
        }
        /// <summary>
        /// The new value is stored before the question is asked. If the user declines, Registers
        /// stay untouched and the old value is restored later, at ContextIdle priority, with a
        /// notification. This lets a bound control snap back after its own update finishes. On Yes,
        /// or during initialization, the registers are cleared and one register at address 0 with
        /// the new type is added.
        /// </summary>
        public byte Type
        {
            get { return _type; }
            set
            {
                byte origValue = _type;
                if (value != _type)
                {
                    _type = value;
                    if (!isInitialization)
                    {
                        MessageBoxResult mb = MessageBox.Show("При изменении типа ПБР регистры удалятся. Продолжить?", "Внимание", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (mb != MessageBoxResult.Yes)
                        {
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new System.Action(
                                delegate
                                {
                                    _type = origValue;
                                    OnPropertyChanged(new PropertyChangedEventArgs("Type"));
                                }));
                            return;
                        }
                    }
                    OnPropertyChanged(new PropertyChangedEventArgs("Type"));
                    Registers.Clear();
                    AddRegister();
                }

            }
        }
        /// <summary>
        /// Because this default is PbrType2i, the first constructor's Type assignment is a no-op,
        /// and its own AddRegister call adds the single register.
        /// </summary>
        private byte _type = PbrConstants.PbrType2i;
        #region конструкторы
        public Pbr(byte id, Gateway parent)
            : base(id, parent)
        {
            if (parent == null)
            {
                throw new System.ArgumentNullException("parent");
            }
            Type = PbrConstants.PbrType2i;
            AddRegister();
        }
        /// <summary>
        /// When type equals PbrType2i, the Type setter sees no change, so Registers is left as the
        /// base constructor made it. Any other type yields one register at address 0.
        /// </summary>
        public Pbr(byte id, byte type, byte address, Gateway parent)
            : base(id, parent)
        {
            if (parent == null)
            {
                throw new System.ArgumentNullException("parent");
            }
            isInitialization = true;
            MbAddress = address;
            Type = type;
            isInitialization = false;
        }
        #endregion
        public void Remove()
        {
            Registers.Clear();
            // Registers are cleared before the parent gateway drops this module.
            _parent.RemovePbr(this);
        }
        public void UpdateInfo()
        {
            _parent.UpdateInfo();
        }
        public void AddRegister()
        {
            Register reg = new Register(0, this, Type);
            Registers.Add(reg);
        }
        /// <summary>
        /// Returns the count from GetNumberOfRegisters for the new entry, or 0 when its selected
        /// key is not in the catalogue.
        /// </summary>
        public int AddRegister(ushort address)
        {
            Register reg = new Register(address, this, Type);
            Registers.Add(reg);
            return reg.GetNumberOfRegisters();
        }
        public void RemoveRegister(Register register)
        {
            Registers.Remove(register);
        }
        /// <summary>
        /// Each register contributes every address of its selected description. A register whose
        /// entry lists 0x10 and 0x11 adds both. Returns null rather than an empty list when nothing
        /// was collected.
        /// </summary>
        public List<ushort> GetRegistersAddresses()
        {
            List<ushort> addresses = new List<ushort>();
            foreach (Register reg in this.Registers)
            {
                RegisterDescription value;
                if (reg.RegCollection.TryGetValue(reg.Address, out value))
                {
                    foreach (ushort addr in value.Address)
                    {
                        addresses.Add(addr);
                    }
                }
            }
            if (addresses.Count == 0)
            {
                return null;
            }
            return addresses;
        }
    }
}
