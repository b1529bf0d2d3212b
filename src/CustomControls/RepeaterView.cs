/*
 * Lays out one view per item of ItemsSource, each made from ItemTemplate and given its item as
 * BindingContext, stacked with no spacing between them.
 */
using System.Collections;
using Xamarin.Forms;

namespace MisaZa.CustomControls
{
    /// <summary>
    /// Stacks one view, made from the item template, per item of the items source.
    /// </summary>
    public class RepeaterView : StackLayout
    {
        /// <summary>
        /// Setting either the source or the template rebuilds all children through Populate.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RepeaterView), null, propertyChanged: (b, o, n) => ((RepeaterView)b).Populate());
        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RepeaterView), null, propertyChanged: (b, o, n) => ((RepeaterView)b).Populate());
        public static readonly BindableProperty NoOfColumnsProperty =
            BindableProperty.Create(nameof(NoOfColumns), typeof(string), typeof(RepeaterView), "1");

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public string NoOfColumns { get => (string)GetValue(NoOfColumnsProperty); set => SetValue(NoOfColumnsProperty, value); }

        public RepeaterView()
        {
            Spacing = 0;
        }

        /// <summary>
        /// Makes the item views again from the items source.
        /// </summary>
        void Populate()
        {
            // Children are cleared first, so a null source or a null template leaves the view
            // empty rather than showing the old items.
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null) return;
            foreach (var item in ItemsSource)
            {
                var content = ItemTemplate.CreateContent();
                // A ViewCell template gives its inner View; content that is neither a ViewCell nor
                // a View is skipped and adds nothing for that item.
                var view = content is ViewCell cell ? cell.View : content as View;
                if (view == null) continue;
                view.BindingContext = item;
                Children.Add(view);
            }
        }
    }
}
