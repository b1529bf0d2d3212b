using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MisaZa.ViewModels.CommanPages
{
    /// <summary>
    /// The view model of the common pages.
    /// </summary>
    public class CommonPagesViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
