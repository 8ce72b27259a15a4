/*
 * Holds one decoded gateway log entry for display and raises PropertyChanged on each change.
 * Setting Level or Event also fills its text companion, LevelStr or EventStr, from a fixed table.
 * ReadLog creates each item and sets its fields from one packed record.
 */
using System;

namespace GatewaySvc
{
    /// <summary>
    /// Сообщение журнала событий.
    /// </summary>
    public class LogItem : PropertyChangedBase
    {
        #region fields

        /// <summary>
        /// Id.
        /// </summary>
        private uint _id;

        /// <summary>
        /// Время события.
        /// </summary>
        private DateTime _time;

        /// <summary>
        /// Класс события.
        /// </summary>
        private uint _type;

        /// <summary>
        /// Степень важности.
        /// </summary>
        private uint _level;

        /// <summary>
        /// Описание степени важности.
        /// </summary>
        private string _levelStr;

        /// <summary>
        /// Код события.
        /// </summary>
        private uint _event;

        /// <summary>
        /// Описание события.
        /// </summary>
        private string _eventStr;

        /// <summary>
        /// Сведения о событии.
        /// </summary>
        private string _description;

        #endregion

        #region properties

        /// <summary>
        /// Running number ReadLog assigns, starting at 1 on each read.
        /// </summary>
        public uint Id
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

        public DateTime Time
        {
            get { return _time; }
            set
            {
                if (value != _time)
                {
                    _time = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Time"));
                }
            }
        }

        /// <summary>
        /// Bit 0 of the record's parameter word.
        /// </summary>
        public uint Type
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
        /// Bits 1-2 of the parameter word, so ReadLog produces values 0-3.
        /// </summary>
        public uint Level
        {
            get { return _level; }
            set
            {
                if (value != _level)
                {
                    _level = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Level"));
                    // Codes outside 1-4 leave LevelStr at its previous value, which is null on a
                    // new item. Setting 0 on a new item does nothing, because it equals the
                    // default and the switch is never reached.
                    switch (_level)
                    {
                        case 1: this.LevelStr = "Ошибка"; break;
                        case 2: this.LevelStr = "Предупреждение"; break;
                        case 3: this.LevelStr = "Сведения"; break;
                        case 4: this.LevelStr = "Отладка"; break;
                    }
                }
            }
        }

        public string LevelStr
        {
            get { return _levelStr; }
            set
            {
                if (value != _levelStr)
                {
                    _levelStr = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("LevelStr"));
                }
            }
        }

        /// <summary>
        /// Bits 3-10 of the parameter word.
        /// </summary>
        public uint Event
        {
            get { return _event; }
            set
            {
                if (value != _event)
                {
                    _event = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Event"));
                    // Codes without a case, such as 4 or 13, leave EventStr unchanged. On a new
                    // item, code 0 never reaches the switch and EventStr stays null.
                    switch (_event)
                    {
                        case 1: this.EventStr = "БШ-2 включился"; break;
                        case 2: this.EventStr = "БШ-2 выключился"; break;
                        case 3: this.EventStr = "Передача команды устройству"; break;
                        case 5: this.EventStr = "FRAM ошибка"; break;
                        case 6: this.EventStr = "FRAM "; break;
                        case 7: this.EventStr = "Profibus-1 - нет связи"; break;
                        case 8: this.EventStr = "Profibus-1 - связь восстановлена"; break;
                        case 9: this.EventStr = "Profibus-2 - нет связи"; break;
                        case 10: this.EventStr = "Profibus-2 - связь восстановлена"; break;
                        case 11: this.EventStr = "Раб. напряжение - выход за допустимые пределы"; break;
                        case 12: this.EventStr = "Раб. напряжение - в допустимых пределах";  break;
                    }
                }
            }
        }

        public string EventStr
        {
            get { return _eventStr; }
            set
            {
                if (value != _eventStr)
                {
                    _eventStr = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("EventStr"));
                }
            }
        }

        /// <summary>
        /// Extra details ReadLog builds for reset and command events; empty for other codes.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                if (value != _description)
                {
                    _description = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Description"));
                }
            }
        }
        #endregion
    }
}
