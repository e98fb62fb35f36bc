// Stand-in for AMS.TextBox.IntegerTextBox, a third-party masked text box that is not served by
// any package. It keeps the properties that the designer code sets and does the part that the
// launcher relies on: it takes digits only (and a leading minus sign when AllowNegative is set),
// up to MaxWholeDigits of them.
using System;
using System.Windows.Forms;

namespace AMS.TextBox {
    /// <summary>
    /// A text box that accepts whole numbers only.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class IntegerTextBox : System.Windows.Forms.TextBox {
        private bool   allowNegative    = true;
        private int    digitsInGroup;
        private int    flags;
        private int    maxDecimalPlaces;
        private int    maxWholeDigits   = 9;
        private string prefix           = "";
        private float  rangeMin         = int.MinValue;
        private float  rangeMax         = int.MaxValue;
        private bool   required;

        /// <summary>Whether a leading minus sign may be typed.</summary>
        public bool AllowNegative {
            get { return allowNegative; }
            set { allowNegative = value; }
        }

        /// <summary>Digits between group separators (0: no grouping).</summary>
        public int DigitsInGroup {
            get { return digitsInGroup; }
            set { digitsInGroup = value; }
        }

        /// <summary>Behaviour flags, kept as set.</summary>
        public int Flags {
            get { return flags; }
            set { flags = value; }
        }

        /// <summary>Decimal places allowed; an integer box takes none.</summary>
        public int MaxDecimalPlaces {
            get { return maxDecimalPlaces; }
            set { maxDecimalPlaces = value; }
        }

        /// <summary>Most digits that may be typed.</summary>
        public int MaxWholeDigits {
            get { return maxWholeDigits; }
            set { maxWholeDigits = value; }
        }

        /// <summary>Text shown before the number.</summary>
        public string Prefix {
            get { return prefix; }
            set { prefix = value; }
        }

        /// <summary>Lowest value of the range.</summary>
        public float RangeMin {
            get { return rangeMin; }
            set { rangeMin = value; }
        }

        /// <summary>Highest value of the range.</summary>
        public float RangeMax {
            get { return rangeMax; }
            set { rangeMax = value; }
        }

        /// <summary>Whether a value must be entered.</summary>
        public bool Required {
            get { return required; }
            set { required = value; }
        }

        /// <summary>
        /// Lets through editing keys, digits while there is room for one more, and a leading minus
        /// sign where negatives are allowed.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e) {
            char c = e.KeyChar;
            if (!Char.IsControl(c)) {
                string rest = Text.Remove(SelectionStart, SelectionLength);
                int digits = rest.Length - (rest.StartsWith("-") ? 1 : 0);
                if (Char.IsDigit(c)) {
                    e.Handled = digits >= maxWholeDigits;
                }
                else {
                    e.Handled = !(c == '-' && allowNegative && SelectionStart == 0 && !rest.StartsWith("-"));
                }
            }
            base.OnKeyPress(e);
        }
    }
}
