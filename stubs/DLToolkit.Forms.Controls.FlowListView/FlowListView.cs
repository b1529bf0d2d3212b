// Stand-in of the DLToolkit FlowListView package: a list whose items are laid out FlowColumnCount to a row,
// each made from FlowColumnTemplate; a tap on an item raises FlowItemTapped with that item.
using System;
using System.Collections;
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
    public class FlowListView : ListView
    {
        public static readonly BindableProperty FlowItemsSourceProperty =
            BindableProperty.Create(nameof(FlowItemsSource), typeof(IList), typeof(FlowListView));
        public static readonly BindableProperty FlowColumnCountProperty =
            BindableProperty.Create(nameof(FlowColumnCount), typeof(int), typeof(FlowListView), 1);
        public static readonly BindableProperty FlowColumnTemplateProperty =
            BindableProperty.Create(nameof(FlowColumnTemplate), typeof(DataTemplate), typeof(FlowListView));

        public IList FlowItemsSource { get => (IList)GetValue(FlowItemsSourceProperty); set => SetValue(FlowItemsSourceProperty, value); }
        public int FlowColumnCount { get => (int)GetValue(FlowColumnCountProperty); set => SetValue(FlowColumnCountProperty, value); }
        public DataTemplate FlowColumnTemplate { get => (DataTemplate)GetValue(FlowColumnTemplateProperty); set => SetValue(FlowColumnTemplateProperty, value); }

        public event EventHandler<ItemTappedEventArgs> FlowItemTapped;

        /// <summary>The item last tapped.</summary>
        public object FlowLastTappedItem { get; private set; }

        /// <summary>A finger tapped this item.</summary>
        public void FlowPerformTap(object sender, object item)
        {
            FlowLastTappedItem = item;
            FlowItemTapped?.Invoke(this, new ItemTappedEventArgs(null, item));
        }

        /// <summary>Scrolls the item into view; every item is on this screen already.</summary>
        public void FlowScrollTo(object item, ScrollToPosition position, bool animated) { }
    }
}
