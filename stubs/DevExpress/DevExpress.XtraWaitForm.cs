// Stand-in for the DevExpress namespace DevExpress.XtraWaitForm (not served by any registry): members as the project calls them.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraWaitForm
{
    /// <summary>A "please wait" panel: caption, description and a running progress bar.</summary>
    public class ProgressPanel : Panel
    {
        readonly Label caption = new Label { Dock = DockStyle.Top, Height = 18, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        readonly Label description = new Label { Dock = DockStyle.Top, Height = 16 };
        readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Top, Height = 12, Style = ProgressBarStyle.Marquee };
        public ProgressPanel()
        {
            Controls.Add(bar);
            Controls.Add(description);
            Controls.Add(caption);
            Appearance.Changed += (s, e) => { Appearance.ApplyTo(description); if (!Appearance.BackColor.IsEmpty && Appearance.BackColor.A == 255) BackColor = Appearance.BackColor; };
        }
        public string Caption { get { return caption.Text; } set { caption.Text = value; } }
        public string Description { get { return description.Text; } set { description.Text = value; } }
        public bool ShowCaption { get { return caption.Visible; } set { caption.Visible = value; } }
        public bool ShowDescription { get { return description.Visible; } set { description.Visible = value; } }
        /// <summary>
        /// This property and the four after it are only stored in this stub. In DevExpress they set
        /// the content alignment, the animation-to-text gap and the caption and description looks.
        /// </summary>
        public ContentAlignment ContentAlignment { get; set; }
        public int AnimationToTextDistance { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDescription { get; } = new AppearanceObject();
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel(null);
    }
}
