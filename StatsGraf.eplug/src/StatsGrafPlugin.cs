/*
 * Declares a value-list plugin with English, Czech and German descriptions and menu text; its Do
 * method passes every argument unchanged to StatsGraf.CreateGraf and keeps no state of its own.
 */
using ENVIS.Model;
using ENVIS.Facade;
using System.Collections.Generic;
using System.Windows.Forms;
using QUADETOR.Types;
using DevExpress.XtraBars.Docking;
using System;

namespace StatsGraf.eplug
{
	/// <summary>
	/// Entries that start with a culture code (cs, de) give translated text alongside the entry
	/// without one.
	/// </summary>
	[PluginIDAttribute(260) ]
	// Plugin basic description
	[PluginDescAttribute( "Statistical Graph",
                          "Create graph with minimal, average and maximal value for selected Values.")]
	[PluginDescAttribute("cs", "Statistický graf",
                               "Vytvoří graf s minimální, průměrnou a maximální hodnotou pro vybrané veličiny")]
	[PluginDescAttribute("de", "Statistische Graphen",
                               "Graph mit Min, Max und AVG für ausgewählte Werte erstellen.")]
	// Menu item description
	[PluginMenuAttribute("Create Statistical Graph")]
	[PluginMenuAttribute("cs", "Vytvořit statistický graf")]
	[PluginMenuAttribute("de", "Statistischen Graphen erstellen")]
	
	public class StatsGrafPlugin : IValueListFunction
	{
		#region IValueListFunction Members ...
		public List<Control> Do(SmpMeasNameDB record, QUADETOR.Types.DateRange range,
	   	    List<ArchProps> ArchProps,IDataSource ds, DockManager DM,
	        IOperationManager opManager, IDisposable session, bool showMesages)
	    {
			// The arguments, including the showMesages flag, go through in the same order, and
			// CreateGraf's control list is returned as is.
			return StatsGraf.CreateGraf(record, range, ArchProps, ds, DM, opManager, session, showMesages );
		}
		#endregion
	}
}
