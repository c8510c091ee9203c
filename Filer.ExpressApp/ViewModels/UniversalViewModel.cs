/*
 * Wraps UniversalModel in INotifyPropertyChanged so that bindings can subscribe;
 * NotifyPropertyChanged takes the property name from the calling member through CallerMemberName.
 */
using FenleNix.Platform.Models;
using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace Filer.ExpressApp.ViewModels
{
    public class UniversalViewModel : UniversalModel, INotifyPropertyChanged
    {
       public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public UniversalViewModel()
        {

        }
    }
}
