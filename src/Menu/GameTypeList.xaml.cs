using System;
using MisaZa.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Menu
{
    /// <summary>
    /// The game type drop-down; a tap on a game type raises OnSelectGameType with it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GameTypeList : ContentView
    {
        public event Action<object, object> OnSelectGameType;

        public GameTypeList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the tapped game type to the owner.
        /// </summary>
        void OnGameTypeTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                OnSelectGameType?.Invoke(this, e.Item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTypeList-OnGameTypeTapped " + ex.Message);
            }
        }
    }
}
