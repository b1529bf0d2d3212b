// Stand-in of the Xamarin.RangeSlider package: a slider with a lower and an upper value.
using Xamarin.Forms;

namespace Xamarin.RangeSlider
{
    public class RangeSlider : View
    {
        public float LowerValue { get; set; }
        public float UpperValue { get; set; }
    }
}
