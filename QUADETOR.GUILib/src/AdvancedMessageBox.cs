/*
 * Modal message box on a DevExpress form, with up to five result buttons, an optional icon, an
 * optional "show this message again" check box and an optional one-line text input. Every
 * constructor runs Init, which loads the designer controls, fills the label, picks the icon
 * through SetIcon and gives each button its text and DialogResult. The Load handler then sizes the
 * form around the label and right-aligns the buttons. The static Show and ShowIfCheck methods
 * build, show and dispose a box in one call; ShowIfCheck skips the dialog once a registry value
 * under "ShowMessage" exists for the given name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using QUADETOR.Lib;
using ResGraphics;

namespace QUADETOR.GUILib
{
    public class AdvancedMessageBox : XtraForm
    {
        private IContainer components;

        /// <summary>
        /// btn1 to btn5 are laid out right to left in Load, starting with btn5 at the right edge,
        /// so btn1 ends up leftmost.
        /// </summary>
        private SimpleButton btn1;

        private SimpleButton btn2;

        private SimpleButton btn3;

        private PictureBox pictureBox1;

        private LabelControl lblText;

        private CheckEdit checkEdit;

        private SvgImageBox svgImageBox1;

        /// <summary>
        /// Shared by every instance and built once when the type is initialized; SetIcon picks
        /// among these four for MessageBoxIcon values.
        /// </summary>
        public static SvgImage svgQuestion = GuiHelper.SvgFromBytes(Icons.help_circle_outline);

        public static SvgImage svgError = GuiHelper.SvgFromBytes(Icons.close_circle_outline);

        public static SvgImage svgWarning = GuiHelper.SvgFromBytes(Icons.alert_outline);

        public static SvgImage svgInformation = GuiHelper.SvgFromBytes(Icons.information_outline);

        private SimpleButton btn4;

        private SimpleButton btn5;

        private TextEdit textEdit1;

        /// <summary>
        /// When false, any button whose DialogResult is OK or Yes is disabled while the input text
        /// is changed to empty.
        /// </summary>
        public bool AllowEmpty;

        /// <summary>
        /// Characters listed here are swallowed by textEdit1_KeyPress as they are typed; null turns
        /// the filter off.
        /// </summary>
        public string IgnoredChars;

        /// <summary>
        /// Runs right after InitializeComponent, so the localized caption replaces the designer's
        /// English text.
        /// </summary>
        private void Translate()
        {
            checkEdit.Properties.Caption = global::Resources.GlobalTR.ShowThisMessageAgain;
        }

        /// <summary>
        /// Hides the base property, so only writes made through an AdvancedMessageBox reference
        /// turn off AutoWidth; a width set through a Form reference leaves Load free to resize.
        /// </summary>
        public new int Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
                AutoWidth = false;
            }
        }

        public int MaxEditLength
        {
            get
            {
                return textEdit1.Properties.MaxLength;
            }
            set
            {
                textEdit1.Properties.MaxLength = value;
            }
        }

        public string EditText
        {
            get
            {
                return textEdit1.Text;
            }
            set
            {
                textEdit1.Text = value;
            }
        }

        /// <summary>
        /// Input-box form: the chained constructor has already built buttons and icon with the
        /// check box hidden. AllowEmpty is set before the text is assigned, so the change handler
        /// sees the final setting.
        /// </summary>
        public AdvancedMessageBox(string Caption, string message, object img, string edit, bool allowEmpty = false, MessageBoxButtons buttons = MessageBoxButtons.OKCancel)
            : this(Caption, message, img, check: false, buttons)
        {
            AllowEmpty = allowEmpty;
            textEdit1.Visible = true;
            textEdit1.Text = edit;
        }

        /// <summary>An empty input box (inputBoxButton: its buttons); showCheckbox is the check box of the other forms.</summary>
        public AdvancedMessageBox(string Caption, string message, object img, bool showCheckbox, MessageBoxButtons inputBoxButton, string edit = "")
            : this(Caption, message, img, edit, false, inputBoxButton)
        {
        }

        /// <summary>
        /// Stays true until the Width setter runs; while true, Load widens the form to fit the
        /// label and buttons.
        /// </summary>
        private bool AutoWidth = true;

        /// <summary>
        /// Maps a standard button set onto btn1 to btn3 in reading order, leaving btn4 and btn5
        /// hidden. AbortRetryIgnore and YesNo also remove the close box. A value not handled by the
        /// switch leaves every text null, so all buttons stay hidden.
        /// </summary>
        public AdvancedMessageBox(string Caption, string message, object img, bool check, MessageBoxButtons buttons)
        {
            string buttonText1 = null, buttonText2 = null, buttonText3 = null;
            DialogResult buttonDialogResult1 = DialogResult.None, buttonDialogResult2 = DialogResult.None, buttonDialogResult3 = DialogResult.None;
            bool closeBox = true;
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    buttonText1 = global::Resources.GlobalTR.OK;
                    buttonDialogResult1 = DialogResult.OK;
                    break;
                case MessageBoxButtons.OKCancel:
                    buttonText1 = global::Resources.GlobalTR.OK;
                    buttonText2 = global::Resources.GlobalTR.Cancel;
                    buttonDialogResult1 = DialogResult.OK;
                    buttonDialogResult2 = DialogResult.Cancel;
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    buttonText1 = global::Resources.GlobalTR.Abort;
                    buttonText2 = global::Resources.GlobalTR.Retry;
                    buttonText3 = global::Resources.GlobalTR.Ignore;
                    buttonDialogResult1 = DialogResult.Abort;
                    buttonDialogResult2 = DialogResult.Retry;
                    buttonDialogResult3 = DialogResult.Ignore;
                    closeBox = false;
                    break;
                case MessageBoxButtons.YesNoCancel:
                    buttonText1 = global::Resources.GlobalTR.Yes;
                    buttonText2 = global::Resources.GlobalTR.No;
                    buttonText3 = global::Resources.GlobalTR.Cancel;
                    buttonDialogResult1 = DialogResult.Yes;
                    buttonDialogResult2 = DialogResult.No;
                    buttonDialogResult3 = DialogResult.Cancel;
                    break;
                case MessageBoxButtons.YesNo:
                    buttonText1 = global::Resources.GlobalTR.Yes;
                    buttonText2 = global::Resources.GlobalTR.No;
                    buttonDialogResult1 = DialogResult.Yes;
                    buttonDialogResult2 = DialogResult.No;
                    closeBox = false;
                    break;
                case MessageBoxButtons.RetryCancel:
                    buttonText1 = global::Resources.GlobalTR.Retry;
                    buttonText2 = global::Resources.GlobalTR.Cancel;
                    buttonDialogResult1 = DialogResult.Retry;
                    buttonDialogResult2 = DialogResult.Cancel;
                    break;
            }
            Init(Caption, message, img, check, closeBox,
                buttonDialogResult1, buttonText1,
                buttonDialogResult2, buttonText2,
                buttonDialogResult3, buttonText3,
                DialogResult.None, null,
                DialogResult.None, null
                );
        }

        /// <summary>
        /// General form: each non-null btnN text shows button N returning dN; null keeps it hidden.
        /// </summary>
        public AdvancedMessageBox(string Caption, string message, object img, bool check, bool canClose = true,
            DialogResult d1 = DialogResult.None, string btn1 = null,
            DialogResult d2 = DialogResult.None, string btn2 = null,
            DialogResult d3 = DialogResult.None, string btn3 = null,
            DialogResult d4 = DialogResult.None, string btn4 = null,
            DialogResult d5 = DialogResult.None, string btn5 = null)
        {
            Init(Caption, message, img, check, canClose,
                d1, btn1,
                d2, btn2,
                d3, btn3,
                d4, btn4,
                d5, btn5
                );
        }

        
        private void Init(string Caption, string message, object img, bool check, bool canClose = true,
            DialogResult d1 = DialogResult.None, string btn1 = null,
            DialogResult d2 = DialogResult.None, string btn2 = null,
            DialogResult d3 = DialogResult.None, string btn3 = null,
            DialogResult d4 = DialogResult.None, string btn4 = null,
            DialogResult d5 = DialogResult.None, string btn5 = null)
        {
            // Controls must exist before any property below is set.
            InitializeComponent();
            Translate();
            this.Text = Caption;
            lblText.Text = message;
            // Shrinking first lets the form grow only as far as Load computes; MinimumSize still
            // holds it at 300 pixels or more.
            base.Width = 100;

            // The label auto-sizes horizontally up to its MaximumSize width of 570; a text that
            // reaches that limit switches to vertical sizing at the fixed width, so it grows in
            // height instead.
            if (lblText.Width == lblText.MaximumSize.Width)
            {
                lblText.AutoSizeMode = LabelAutoSizeMode.Vertical;
                lblText.Width = lblText.MaximumSize.Width;
            }

            SetIcon(img, this, pictureBox1, svgImageBox1);

            // Filled from btn5 down to btn1, so when several buttons return Cancel, the
            // lowest-numbered one becomes CancelButton.
            setButton(this.btn5, btn5, d5);
            setButton(this.btn4, btn4, d4);
            setButton(this.btn3, btn3, d3);
            setButton(this.btn2, btn2, d2);
            setButton(this.btn1, btn1, d1);

            // Constructors that take a MessageBoxButtons value pass false here for
            // AbortRetryIgnore and YesNo.
            CloseBox = canClose;
            checkEdit.Visible = check;
        }

        private void AdvancedMessageBox_Load(object sender, EventArgs e)
        {
            // Centers the label on the 32-pixel icon box, but never more than 2 pixels above its
            // top. For example, a label 13 high gives (32-13)/2 = 9, so Top is 12+9 = 21; a label
            // 100 high gives -34, clamped to -2.
            int thalf = (32 - lblText.Height) / 2;
            lblText.Top = ((thalf > -2) ? thalf : (-2)) + svgImageBox1.Top;

            // Width needed for the text: label edge plus a 20-pixel gap, but at least the form's
            // minimum width.
            int w = lblText.Right + 20;
            if (w < MinimumSize.Width)
                w = MinimumSize.Width;

            int rightLocation = ClientSize.Width - 12;

            // Order matters: each call moves rightLocation leftward past the button just placed,
            // so btn5 sits at the right edge and btn1 furthest left.
            setButton(btn5, ref rightLocation);
            setButton(btn4, ref rightLocation);
            setButton(btn3, ref rightLocation);
            setButton(btn2, ref rightLocation);
            setButton(btn1, ref rightLocation);

            int marginLeft = btn1.Margin.Left * 2;

            // descolar da esquerda
            if (rightLocation < marginLeft)
            {
                // When the buttons run past the left margin, the form grows by the overflow. For
                // example, Width 300, rightLocation -40 and marginLeft 6 give 300+40+6 = 346.
                int w2 = Width - rightLocation + marginLeft;
                if (w2 > w)
                    w = w2;
            }

            int oldWidth = Width;
            if (AutoWidth)
            {
                base.Width = w;
                // Shifting by half the growth keeps the form's horizontal center in place.
                Left -= (w - oldWidth) / 2;
            }
            // Distance from the label's bottom to the top of the lower row (check box or input
            // when shown, else the buttons), plus a 20-pixel gap, is added to the height. The
            // lower controls are bottom-anchored, so they follow the new height. For example,
            // label bottom 34 and check box top 56 give h = Height - 2.
            int h = lblText.Bottom - ((checkEdit.Visible || textEdit1.Visible) ? checkEdit.Top : btn1.Top) + 20 + Height;
            if (h < MinimumSize.Height)
                h = MinimumSize.Height;
            // Moves up by half the height change so the vertical center stays put.
            Top -= (h - Height) / 2;
            Height = h;
        }

        /// <summary>
        /// A null text hides the button and marks it with "☠", which the layout overload uses to
        /// skip it. An empty text also hides the button but keeps its DialogResult and its slot in
        /// the row. Padding with spaces widens the auto-sized button; "OK" becomes " OK ".
        /// </summary>
        private void setButton(SimpleButton button, string text, DialogResult d)
        {
            if (text == null)
            {
                button.Text = "☠";
                button.Visible = false;
                return;
            }
            if (text == "")
            {
                button.Text = "";
                button.Visible = false;
            }
            else
                button.Visible = true;
            button.Text = " " + text + " ";
            button.DialogResult = d;

            if (d == DialogResult.Cancel)
                CancelButton = button;
        }

        /// <summary>
        /// Places the button with its right edge at right. Only a button without the "☠" marker
        /// moves right further left, by its width plus twice its left margin. A null-text button
        /// therefore takes no room, and the next button covers its spot.
        /// </summary>
        private void setButton(SimpleButton button, ref int right)
        {
            int newRight = right - button.Width;
            button.Left = newRight;
            if (button.Text != "☠")
                right = newRight - button.Margin.Left * 2;
        }

        /// <summary>
        /// Wired to btn1 to btn3 in the designer, so these close the form even when their
        /// DialogResult is None; btn4 and btn5 close only through their DialogResult.
        /// </summary>
        private void btn1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Turns btn2 into a button that runs handler and leaves the dialog open: its DialogResult
        /// is cleared and the closing handler is removed.
        /// </summary>
        public void Set2ButtonClickEvent(EventHandler handler)
        {
            btn2.DialogResult = DialogResult.None;
            btn2.Click -= this.btn1_Click;
            btn2.Click += handler;
        }

        /// <summary>
        /// Any stored value other than the -1 default suppresses the dialog and returns false. The
        /// check box starts checked, so clearing it writes 0, and later calls with the same name
        /// are skipped.
        /// </summary>
        public bool ShowIfCheck(IWin32Window window, string registryName)
        {
            if (RegENVIS.Read("ShowMessage", registryName, -1) != -1)
                return false;
            ShowDialog(window);
            if (!checkEdit.Checked)
                RegENVIS.writeInt("ShowMessage", registryName, 0);
            return true;
        }

        private void AdvancedMessageBox_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Ctrl+C reaches the form while a button has focus and copies the
            // message string as it was passed.
            if (e.Control && e.KeyCode == Keys.C)
                Clipboard.SetText(lblText.Text);
        }

        /// <summary>
        /// Forwards to the label, whose HTML text can contain hyperlinks.
        /// </summary>
        public event HyperlinkClickEventHandler textHyperlinkClick
        {
            add
            {
                lblText.HyperlinkClick += value;
            }
            remove
            {
                lblText.HyperlinkClick -= value;
            }
        }

        private void textEdit1_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            if (AllowEmpty)
                return;
            // A new value that is not a string counts as empty.
            bool enabled = !string.IsNullOrEmpty(e.NewValue as string);

            if (btn1.DialogResult == DialogResult.OK || btn1.DialogResult == DialogResult.Yes)
                btn1.Enabled = enabled;
            if (btn2.DialogResult == DialogResult.OK || btn2.DialogResult == DialogResult.Yes)
                btn2.Enabled = enabled;
            if (btn3.DialogResult == DialogResult.OK || btn3.DialogResult == DialogResult.Yes)
                btn3.Enabled = enabled;
            if (btn4.DialogResult == DialogResult.OK || btn4.DialogResult == DialogResult.Yes)
                btn4.Enabled = enabled;
            if (btn5.DialogResult == DialogResult.OK || btn5.DialogResult == DialogResult.Yes)
                btn5.Enabled = enabled;
        }

        private void textEdit1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled drops the key, so a listed character never reaches the edit.
            if (IgnoredChars != null)
            {
                char c = e.KeyChar;
                foreach (char i in IgnoredChars)
                {
                    if (c == i)
                    {
                        e.Handled = true;
                        return;
                    }
                }
            }
        }

        public void SetCheckEditText(string text)
        {
            checkEdit.Text = text;
        }

        /// <summary>
        /// Read after ShowDialog returns to see whether the user kept the "show again" box ticked.
        /// </summary>
        public bool Checked
        {
            get
            {
                return checkEdit.Checked;
            }
            set
            {
                checkEdit.Checked = value;
            }
        }

        public static DialogResult Show(string text, string caption = null, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            // Shows without an owner window.
            return Show(null, text, caption, buttons, icon, defaultButton);
        }

        /// <param name="icon">
        /// Question: svgQuestion
        /// Asterisk: svgInformation
        /// Hand: svgError
        /// </param>
        public static DialogResult Show(IWin32Window window, string text, string caption = null, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            // The icon is boxed as a MessageBoxIcon, so SetIcon maps it to one of the shared SVG
            // images.
            using (AdvancedMessageBox mb = new AdvancedMessageBox(caption, text, icon, false, buttons))
            {
                // Button1 and any other value leave the form's default focus unchanged.
                if (defaultButton == MessageBoxDefaultButton.Button2)
                    mb.ActiveControl = mb.btn2;
                else if (defaultButton == MessageBoxDefaultButton.Button3)
                    mb.ActiveControl = mb.btn3;
                DialogResult ret = (window == null) ? mb.ShowDialog() : mb.ShowDialog(window);
                // With a single OK button, the result is OK even when the box was closed another
                // way.
                if (buttons == MessageBoxButtons.OK)
                    return DialogResult.OK;
                return ret;
            }
        }

        public static DialogResult ShowIfCheck(IWin32Window window, string Caption, string message, object icon, string registryName,
            bool canClose = true,
            DialogResult d1 = DialogResult.None, string btn1 = null,
            DialogResult d2 = DialogResult.None, string btn2 = null,
            DialogResult d3 = DialogResult.None, string btn3 = null,
            DialogResult d4 = DialogResult.None, string btn4 = null,
            DialogResult d5 = DialogResult.None, string btn5 = null
            )
        {
            // Passes true for check, so the "show again" box is visible.
            using (AdvancedMessageBox mb = new AdvancedMessageBox(Caption, message, icon, true, canClose,
                d1, btn1, d2, btn2, d3, btn3, d4, btn4, d5, btn5))
            {
                if (mb.ShowIfCheck(window, registryName))
                    return mb.DialogResult;
                // None means the box was suppressed and never shown.
                return DialogResult.None;
            }
        }

        /// <param name="icon">
        /// instancia de SvgImage, Icon, Bitmap ou System.Windows.Forms.MessageBoxIcon
        /// Question: svgQuestion
        /// Asterisk: svgInformation
        /// Hand: svgError
        /// </param> 
        public static DialogResult ShowIfCheck(IWin32Window window, string Caption, string message, object icon, MessageBoxButtons buttons, string registryName)
        {
            using (AdvancedMessageBox mb = new AdvancedMessageBox(Caption, message, icon, true, buttons))
            {
                if (mb.ShowIfCheck(window, registryName))
                    return mb.DialogResult;
                return DialogResult.None;
            }
        }

        /// <param name="image">
        /// instancia de SvgImage, Icon, Bitmap ou System.Windows.Forms.MessageBoxIcon
        /// Question, Asterisk, Hand, Exclamation: SvgImage
        /// </param>
        public static void SetIcon(object image, XtraForm f, PictureBox picture, SvgImageBox svgImage)
        {
            // Resets both image boxes and the form icon first, so an unrecognized image leaves no
            // icon at all.
            picture.Visible = false;
            svgImage.Visible = false;
            picture.Image = null;
            svgImage.SvgImage = null;
            if (f != null)
            {
                f.IconOptions.Reset();
                f.ShowIcon = false;
            }

            // Type tests run in the order Icon, Bitmap, SvgImage, MessageBoxIcon; the first match
            // sets the form icon and the matching image box, then returns.
            Icon icon = image as Icon;
            if (icon != null)
            {
                if (f != null)
                {
                    f.ShowIcon = true;
                    f.Icon = icon;
                }
                picture.Image = icon.ToBitmap();
                picture.Visible = true;
                return;
            }

            Bitmap bitmap = image as Bitmap;
            if (bitmap != null)
            {
                if (f != null)
                {
                    f.ShowIcon = true;
                    f.IconOptions.Image = bitmap;
                }
                picture.Image = bitmap;
                picture.Visible = true;
                return;
            }

            SvgImage svg = image as SvgImage;
            if (svg != null)
            {
                if (f != null)
                {
                    f.ShowIcon = true;
                    f.IconOptions.SvgImage = svg;
                }
                svgImage.SvgImage = svg;
                svgImage.Visible = true;
                return;
            }


            if (image is MessageBoxIcon)
            {
                MessageBoxIcon mbIcon = (MessageBoxIcon)image;
                SvgImage svg1 = null;
                // Error, Warning and Information share values with Hand, Exclamation and Asterisk,
                // so they map to the same images; None and any other value leave the box without
                // an icon.
                switch (mbIcon)
                {
                    case MessageBoxIcon.Question: svg1 = svgQuestion; break;
                    case MessageBoxIcon.Asterisk: svg1 = svgInformation; break;
                    case MessageBoxIcon.Hand: svg1 = svgError; break;
                    case MessageBoxIcon.Exclamation: svg1 = svgWarning; break;
                }
                if (svg1 != null)
                {
                    if (f != null)
                    {
                        f.ShowIcon = true;
                        f.IconOptions.SvgImage = svg1;
                    }
                    svgImage.SvgImage = svg1;
                    svgImage.Visible = true;
                }
            }
        }

        /// <summary>
        /// Follows the designer pattern: owned components are released only during an explicit
        /// dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: button texts and the check caption set here are replaced by setButton
        /// and Translate. Buttons are anchored bottom-right so they move with the height change in
        /// Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn1 = new DevExpress.XtraEditors.SimpleButton();
            this.btn2 = new DevExpress.XtraEditors.SimpleButton();
            this.btn3 = new DevExpress.XtraEditors.SimpleButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblText = new DevExpress.XtraEditors.LabelControl();
            this.checkEdit = new DevExpress.XtraEditors.CheckEdit();
            this.svgImageBox1 = new DevExpress.XtraEditors.SvgImageBox();
            this.btn4 = new DevExpress.XtraEditors.SimpleButton();
            this.btn5 = new DevExpress.XtraEditors.SimpleButton();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btn1
            // 
            this.btn1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn1.AutoSize = true;
            this.btn1.Location = new System.Drawing.Point(91, 93);
            this.btn1.MinimumSize = new System.Drawing.Size(75, 23);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(75, 23);
            this.btn1.TabIndex = 0;
            this.btn1.Tag = "0";
            this.btn1.Text = "Cancel";
            this.btn1.Click += new System.EventHandler(this.btn1_Click);
            // 
            // btn2
            // 
            this.btn2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn2.AutoSize = true;
            this.btn2.Location = new System.Drawing.Point(172, 93);
            this.btn2.MinimumSize = new System.Drawing.Size(75, 23);
            this.btn2.Name = "btn2";
            this.btn2.Size = new System.Drawing.Size(75, 23);
            this.btn2.TabIndex = 1;
            this.btn2.Tag = "1";
            this.btn2.Text = "Ignore";
            this.btn2.Click += new System.EventHandler(this.btn1_Click);
            // 
            // btn3
            // 
            this.btn3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn3.AutoSize = true;
            this.btn3.Location = new System.Drawing.Point(253, 93);
            this.btn3.MinimumSize = new System.Drawing.Size(75, 23);
            this.btn3.Name = "btn3";
            this.btn3.Size = new System.Drawing.Size(75, 23);
            this.btn3.TabIndex = 2;
            this.btn3.Tag = "2";
            this.btn3.Text = "OK";
            this.btn3.Click += new System.EventHandler(this.btn1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // lblText
            // 
            this.lblText.AllowHtmlString = true;
            this.lblText.Appearance.Options.UseTextOptions = true;
            this.lblText.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblText.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblText.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.lblText.Location = new System.Drawing.Point(50, 21);
            this.lblText.MaximumSize = new System.Drawing.Size(570, 800);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(273, 13);
            this.lblText.TabIndex = 6;
            this.lblText.Text = "Text Text text text text text sda ad ad ad adad ad a a a";
            // 
            // checkEdit
            // 
            this.checkEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkEdit.EditValue = true;
            this.checkEdit.Location = new System.Drawing.Point(32, 56);
            this.checkEdit.Name = "checkEdit";
            this.checkEdit.Properties.Caption = "Show this message again";
            this.checkEdit.Size = new System.Drawing.Size(422, 20);
            this.checkEdit.TabIndex = 7;
            // 
            // svgImageBox1
            // 
            this.svgImageBox1.Location = new System.Drawing.Point(12, 12);
            this.svgImageBox1.Name = "svgImageBox1";
            this.svgImageBox1.Size = new System.Drawing.Size(32, 32);
            this.svgImageBox1.SizeMode = DevExpress.XtraEditors.SvgImageSizeMode.Zoom;
            this.svgImageBox1.TabIndex = 5;
            this.svgImageBox1.Text = "svgImageBox1";
            this.svgImageBox1.Visible = false;
            // 
            // btn4
            // 
            this.btn4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn4.AutoSize = true;
            this.btn4.Location = new System.Drawing.Point(334, 93);
            this.btn4.MinimumSize = new System.Drawing.Size(75, 23);
            this.btn4.Name = "btn4";
            this.btn4.Size = new System.Drawing.Size(75, 23);
            this.btn4.TabIndex = 3;
            this.btn4.Tag = "2";
            this.btn4.Text = "OK";
            // 
            // btn5
            // 
            this.btn5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn5.AutoSize = true;
            this.btn5.Location = new System.Drawing.Point(415, 93);
            this.btn5.MinimumSize = new System.Drawing.Size(75, 23);
            this.btn5.Name = "btn5";
            this.btn5.Size = new System.Drawing.Size(75, 23);
            this.btn5.TabIndex = 4;
            this.btn5.Tag = "2";
            this.btn5.Text = "OK";
            // 
            // textEdit1
            // 
            this.textEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textEdit1.Location = new System.Drawing.Point(50, 56);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(404, 20);
            this.textEdit1.TabIndex = 8;
            this.textEdit1.Visible = false;
            this.textEdit1.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.textEdit1_EditValueChanging);
            this.textEdit1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textEdit1_KeyPress);
            // 
            // AdvancedMessageBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(502, 124);
            this.Controls.Add(this.textEdit1);
            this.Controls.Add(this.btn5);
            this.Controls.Add(this.btn4);
            this.Controls.Add(this.svgImageBox1);
            this.Controls.Add(this.checkEdit);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btn3);
            this.Controls.Add(this.btn2);
            this.Controls.Add(this.btn1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.ShowIcon = false;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 120);
            this.Name = "AdvancedMessageBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AdvancedMessageBox";
            this.Load += new System.EventHandler(this.AdvancedMessageBox_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AdvancedMessageBox_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
