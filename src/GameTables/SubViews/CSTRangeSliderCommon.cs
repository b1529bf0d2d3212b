using System;
using Xamarin.Forms;

namespace MisaZa.Views.GameTables.SubViews
{
    /// <summary>
    /// The bet slider: its lower thumb (the slider's value) carries the amount inside [MinimumValue, MaximumValue].
    /// LowerValueChanged is raised when the player drags, not when code sets LowerValue.
    /// </summary>
    public class CSTRangeSliderCommon : Slider
    {
        bool settingFromCode;

        public event EventHandler LowerValueChanged;

        public float StepValue { get; set; }
        public float UpperValue { get; set; }
        public int? BarHeight { get; set; }
        public bool MaxThumbHidden { get; set; }
        public bool MinThumbHidden { get; set; }
        public bool MaxThumbTextHidden { get; set; }
        public bool MinThumbTextHidden { get; set; }
        public bool ShowTextAboveThumbs { get; set; }
        public bool StepValueContinuously { get; set; }

        public CSTRangeSliderCommon()
        {
            ValueChanged += (s, e) =>
            {
                if (!settingFromCode)
                    LowerValueChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        float minimumValue, maximumValue = 1;

        public float MinimumValue
        {
            get { return minimumValue; }
            set { minimumValue = value; ApplyRange(); }
        }

        public float MaximumValue
        {
            get { return maximumValue; }
            set { maximumValue = value; ApplyRange(); }
        }

        public float LowerValue
        {
            get { return Math.Min(Math.Max((float)Value, minimumValue), maximumValue); }
            set { FromCode(() => Value = value); }
        }

        /// <summary>The thumb's place from 0 (minimum) to 1 (maximum).</summary>
        public double NormalizedValue
        {
            get { return maximumValue > minimumValue ? (LowerValue - minimumValue) / (maximumValue - minimumValue) : 0; }
            set { FromCode(() => Value = minimumValue + value * (maximumValue - minimumValue)); }
        }

        /// <summary>
        /// Gives the slider the range; the slider needs its maximum above its minimum, so an empty range gets a
        /// slider one unit long whose value still reads inside the range.
        /// </summary>
        void ApplyRange()
        {
            double low = minimumValue, high = Math.Max(maximumValue, minimumValue + 1);
            FromCode(() =>
            {
                if (low >= Maximum)
                {
                    Maximum = high;
                    Minimum = low;
                }
                else
                {
                    Minimum = low;
                    Maximum = high;
                }
            });
        }

        /// <summary>
        /// Changes the value without reporting it as a drag.
        /// </summary>
        void FromCode(Action change)
        {
            settingFromCode = true;
            try { change(); }
            finally { settingFromCode = false; }
        }
    }
}
