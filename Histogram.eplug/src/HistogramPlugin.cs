/*
 * Registers a histogram plugin whose class attributes carry its numeric ID and its localized
 * descriptions and menu captions, and which hands each request straight to
 * HistogramGraph.CreateHistograms, returning the controls it builds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using ENVIS.Facade;
using ENVIS.Model;
using DevExpress.XtraBars.Docking;

namespace Histogram
{
    /// <summary>
    /// The attributes without a culture code carry the English text, and the "cs" and "de" ones
    /// carry the Czech and German text.
    /// </summary>
    [PluginIDAttribute(257)]
    [PluginDescAttribute("Histogram", "Create histogram for selected Values.")]
    [PluginDescAttribute("cs", "Histogram", "Vytvoří histogram pro vybrané Veličiny")]
    [PluginDescAttribute("de", "Histogramm", "Histogramm für ausgewählte Werte erstellen.")]
    [PluginMenuAttribute("Create Histogram")]
    [PluginMenuAttribute("cs", "Vytvořit Histogram")]
    [PluginMenuAttribute("de", "Histogramm erstellen")]
    public class HistogramPlugin:IValueListFunction
        {
            public HistogramPlugin()
            { }

            public List<Control> Do(ENVIS.Model.SmpMeasNameDB record, QUADETOR.Types.DateRange range, List<ArchProps> ArchProps, IDataSource ds, DevExpress.XtraBars.Docking.DockManager DM, IOperationManager opManager, IDisposable session, bool showMesages)
        {
            // Every argument passes through unchanged, and whatever CreateHistograms returns
            // reaches the caller as is.
            return HistogramGraph.CreateHistograms(record, range, ArchProps, ds, DM, opManager, session, showMesages);
        }

    }
}
