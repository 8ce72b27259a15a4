/*
 * Describes one module as a list of registers tied to its Gateway. Any add, removal or clear in
 * that list calls the gateway's UpdateInfo, which renumbers modules and recomputes byte ranges.
 * For that reason the parent must be given and is fixed at construction.
 */
using System;
using System.Collections.ObjectModel;

namespace GatewaySvc
{
    /// <summary>
    /// Модуль. Список регистров.
    /// </summary>
    public class Module : PropertyChangedBase
    {
        #region fields

        /// <summary>
        /// Родитель.
        /// </summary>
        protected Gateway _parent;

        /// <summary>
        /// Id.
        /// </summary>
        private byte _id;

        /// <summary>
        /// Диапазон байтов.
        /// </summary>
        private string _bytePosition = string.Empty;

        #endregion

        #region properties

        /// <summary>
        /// Set by UpdateInfo, e.g. "2", or "0 - 1" for the gateway module.
        /// </summary>
        public string BytePosition
        {
            get { return _bytePosition; }
            set
            {
                if (value != _bytePosition)
                {
                    _bytePosition = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("BytePosition"));
                }
            }
        }

        public Gateway Parent
        {
            get { return _parent; }
            // The setter ignores its value, so the parent cannot change after construction.
            private set { }
        }

        public byte Id
        {
            get { return _id; }
            set
            {
                if (value != _id)
                {
                    _id = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Id"));
                }
            }
        }

        public ObservableCollection<Register> Registers { get; set; }

        #endregion

        public Module(byte id, Gateway parent)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");

            _parent = parent;
            // Set before Registers exists; the gateway's UpdateInfo replaces the number once the
            // module is listed.
            Id = id;

            this.Registers = new ObservableCollection<Register>();
            this.Registers.CollectionChanged += Registers_CollectionChanged;
        }

        private void Registers_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            _parent.UpdateInfo();
        }

        /// <summary>
        /// Clear raises a single Reset event, so UpdateInfo runs once.
        /// </summary>
        public virtual void RemoveAllRegisters()
        {
            Registers.Clear();
        }
    }
}
