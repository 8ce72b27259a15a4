/*
 * Gives view-model classes a shared PropertyChanged event and a helper that raises it with the
 * given arguments when there are subscribers.
 */
using System.ComponentModel;

namespace GatewaySvc
{
    public class PropertyChangedBase : System.ComponentModel.INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
    }
}
