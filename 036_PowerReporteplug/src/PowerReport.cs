using ENVIS.Facade;
using QUADETOR.GUILib.TT.Reports;
using ENVIS.Model;
using QUADETOR.Structures;
using OPER.UPDIST.Modules;
using OPER.UPDIST.Monitor.Data;
using DevExpress.XtraReports.UI;
using ENVIS.Model.Lib;
using DevExpress.Utils;
using QUADETOR.UnitTranslate;
using GUI.Lib.TT.Reports;
using System.Windows.Forms;
using QUADETOR.Units.FormatEx;
using QUADETOR.Units.FormatEx.Enums;
using QUADETOR.Units.PhysicalQuantities;

namespace PowerReport.eplug
{
	/// <summary>
	/// Plug-in identifier, plus the report name and description for the default and per-culture
	/// languages.
	/// </summary>
	[PluginIDAttribute(519)]
	[PluginDescAttribute("IEEE1459 Power analysis Report", "Create report with evaluation of powers")]
	[PluginDescAttribute("cs", "Report IEEE1459 Analýza výkonů",
		"Vytvaří protokol s vyhodnocením výkonů")]
	[PluginDescAttribute("de", "IEEE1459 Power-Analyse-Bericht",
		"Report mit Auswertung der Leistungen.")]
	public class PowerReport : IReportPlugin
	{
		private SettingPanel settingPanel;
		/// <summary>
		/// Created on first access and reused, so every later call works with the same panel and
		/// its control state.
		/// </summary>
		public ReportPage SettingPanel
		{
			get
			{
				if(settingPanel == null)
					settingPanel = new SettingPanel();
				return settingPanel;
			}
		}
		public PowerReport()
		{
		}
	}
}
