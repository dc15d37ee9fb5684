/*
 * The shared change-notification base. The null-conditional invoke makes raising an event with no
 * subscribers a no-op.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SiClientServ.MyModels
{
    public abstract class ModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
