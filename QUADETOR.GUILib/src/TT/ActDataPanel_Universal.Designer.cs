using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;

using QUADETOR;
using QUADETOR.Types;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Communication;

using ENVIS.Business;
using ENVIS.Model;

using Resources;

namespace QUADETOR.GUILib.TT
{
	public partial class ActDataPanel_Universal
	{
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private GridControlTT gridControlTT1;
		private DevExpress.XtraEditors.GroupControl groupControl2;
		private Graf graf1;

		private void Translate()
		{
			this.groupControl1.Text = GlobalTR.Data;
			this.groupControl2.Text = GlobalTR.Data + "2";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
