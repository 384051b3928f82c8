// Stand-in for the DevExpress namespace DevExpress.XtraEditors.Mask (not served by any registry): members as the project calls them.
using System;
using System.Globalization;

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom, TimeSpan, DateOnly, TimeOnly }
    public enum AutoCompleteType { Default, None, Strong, Optimistic }

    /// <summary>The input mask of a text editor: kept as set; a numeric mask makes the edit value a number.</summary>
    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; }
        public bool ShowPlaceHolders { get; set; } = true;
        public bool SaveLiteral { get; set; } = true;
        public bool IgnoreMaskBlank { get; set; } = true;
        public bool UseMaskAsDisplayFormat { get; set; }
        public char PlaceHolder { get; set; } = '_';
        public AutoCompleteType AutoComplete { get; set; }
        public bool BeepOnError { get; set; }
        public CultureInfo Culture { get; set; }
        public void Assign(MaskProperties m) { if (m == null) return; MaskType = m.MaskType; EditMask = m.EditMask; ShowPlaceHolders = m.ShowPlaceHolders; SaveLiteral = m.SaveLiteral; IgnoreMaskBlank = m.IgnoreMaskBlank; UseMaskAsDisplayFormat = m.UseMaskAsDisplayFormat; PlaceHolder = m.PlaceHolder; Culture = m.Culture; }
        /// <summary>The value of typed text under a numeric mask: a decimal, null when empty, else the text.</summary>
        public object Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            decimal d;
            var c = Culture ?? CultureInfo.CurrentCulture;
            string t = text.Replace(c.NumberFormat.NumberGroupSeparator, "").Replace("%", "").Trim();
            if (decimal.TryParse(t, NumberStyles.Any, c, out d)) return d;
            return text;
        }
    }
}
