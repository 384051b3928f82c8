// Stand-in for the DevExpress namespace DevExpress.XtraEditors.DXErrorProvider (not served by any registry): members as the project calls them.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }

    /// <summary>Marks controls with an error text; a WinForms ErrorProvider (no text clears the mark).</summary>
    public class DXErrorProvider : ErrorProvider
    {
        public DXErrorProvider() { BlinkStyle = ErrorBlinkStyle.NeverBlink; }
        public DXErrorProvider(IContainer container) : base(container) { BlinkStyle = ErrorBlinkStyle.NeverBlink; }
        public DXErrorProvider(ContainerControl parentControl) : base(parentControl) { BlinkStyle = ErrorBlinkStyle.NeverBlink; }
        public void SetError(Control control, string errorText, ErrorType errorType)
        {
            SetError(control, errorType == ErrorType.None ? "" : errorText ?? "");
            types[control] = errorType;
        }
        readonly System.Collections.Generic.Dictionary<Control, ErrorType> types = new System.Collections.Generic.Dictionary<Control, ErrorType>();
        public ErrorType GetErrorType(Control control) { ErrorType t; return control != null && types.TryGetValue(control, out t) && !string.IsNullOrEmpty(GetError(control)) ? t : ErrorType.None; }
        public bool HasErrors { get { foreach (var kv in types) if (!string.IsNullOrEmpty(GetError(kv.Key))) return true; return false; } }
        public void ClearErrors() { foreach (var c in new System.Collections.Generic.List<Control>(types.Keys)) SetError(c, ""); types.Clear(); }
        public void SetIconAlignment(Control control, ErrorIconAlignment alignment, bool ignored) { SetIconAlignment(control, alignment); }
    }

    public class DXValidationProvider : Component
    {
        public DXValidationProvider() { }
        public DXValidationProvider(IContainer container) { container?.Add(this); }
        public ValidationMode ValidationMode { get; set; }
        /// <summary>
        /// Validate always returns true and SetValidationRule discards the rule in this stub,
        /// unlike DevExpress, whose validation provider checks each control against its assigned
        /// rule and reports failures.
        /// </summary>
        public bool Validate() { return true; }
        public void SetValidationRule(Control control, object rule) { }
    }
    public enum ValidationMode { Default, Auto, Manual }
}
