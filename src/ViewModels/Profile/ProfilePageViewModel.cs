using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MisaZa.ViewModels.Profile
{
    public class ProfilePageViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string _SelectedLang;
        /// <summary>The language chosen on the page, "en" or "hi".</summary>
        public string SelectedLang
        {
            get => _SelectedLang;
            set { _SelectedLang = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Tells the bindings that a property has changed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
