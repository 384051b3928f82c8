/*
 * Shows a message with an icon and a "show again" check box whose state persists through RegENVIS
 * under "ShowMessage", keyed by RegValue.
 */
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using Resources;

namespace QUADETOR.GUILib
{
	public partial class MessageBoxPanel : DevExpress.XtraEditors.XtraUserControl
	{
		string RegValue;

		private void Translate()
		{
			this.checkEdit.Properties.Caption = GlobalTR.ShowThisMessageAgain;
		}

		public bool Checked
		{
			get { return this.checkEdit.Checked; }
		}

		public MessageBoxPanel() : base()
		{
			InitializeComponent();
			Translate();
		}

		public MessageBoxPanel(string message, SvgImage icon, string RegValue) : this()
		{
			this.RegValue = RegValue;
			int rv = QUADETOR.Lib.RegENVIS.Read("ShowMessage", RegValue, -1);
			lblText.Text = message;
			// A missing entry reads as -1, which means the box starts checked.
			checkEdit.Checked = rv == -1;
			Height = GetCorrectHeight();
			if (icon != null) svgImageBox1.SvgImage = icon;
		}

		public int GetCorrectHeight()
		{
			int i1 = lblText.Bottom + checkEdit.Height + 6;
			int i2 = svgImageBox1.Bottom + checkEdit.Height + 10;

			if (i1 < i2) i1 = i2;

			return i1;
		}

		public void SetReg()
		{
			// Checked deletes the entry; unchecked stores a value read for RegValue, defaulting to
			// 1.
			if (checkEdit.Checked)
				QUADETOR.Lib.RegENVIS.RemoveValue("ShowMessage", RegValue);
			else
			{
				int id = QUADETOR.Lib.RegENVIS.Read(RegValue, 1);
				QUADETOR.Lib.RegENVIS.writeInt("ShowMessage", RegValue, id);
			}
		}
	}
}
