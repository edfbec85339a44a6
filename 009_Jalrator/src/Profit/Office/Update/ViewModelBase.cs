/*
 * Shared INotifyPropertyChanged base; the name defaults to the calling member, so a setter calling
 * OnPropertyChanged() raises the event for itself.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Jalrator.Profit.Office.Update
{
    internal abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
