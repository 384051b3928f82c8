using System;

using QUADETOR.GUILib;

namespace ENVIS.App
{
	public partial class MainForm
	{
		/// <summary>
		/// The rest of the constructor: the arguments, the application settings (defaults until
		/// Setup changes them), the main init, click logging and the ticket author.
		/// </summary>
		private void MainFormPost(string[] parameters)
		{
			this.parameters = parameters;
			if (setup == null)
				setup = new ENVISSetup();
			ENVISInit();
			ClickLoggerInit();
			ReadTicketUserName();
			panelDashboard.popupRecentFiles.BeforePopup += new System.ComponentModel.CancelEventHandler(popupRecentFiles_BeforePopup);
		}
	}
}
