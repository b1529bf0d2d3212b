using System;

namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class SelectHandForVisualizer
    {
        private sealed partial class WinnerRowTemplate
        {
            internal SelectHandForVisualizer root;
        }

        /// <summary>
        /// A row of the winners' template appears; nothing to do.
        /// </summary>
        void Cell_OnAppearing(object sender, EventArgs e)
        {
        }
    }
}
