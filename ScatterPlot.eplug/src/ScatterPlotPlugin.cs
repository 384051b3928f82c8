/*
 * Registers scatter plot creation as a value-list plugin: the class attributes give its ID,
 * generation, and descriptions and menu captions in English, Czech and German, while Do hands
 * every argument to ScatterGraph.CreateScatterPlots and returns that method's controls.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraBars.Docking;
using ENVIS.Model;
using ENVIS.Facade;

namespace ScatterPlot {

    /// <summary>
    /// Scatter plot - plugin
    /// </summary>
    [PluginID(258), PluginGen(1),
     PluginDesc("Scatter Plot", "Create Scatter Plot for selected Values."),
     PluginDesc("cs", "Scatter Plot", "Vytvoří 'Scatter Plot' pro vybrané Veličiny"),
     PluginDesc("de", "Scatter Plot", "Streudiagramm für ausgewählte Werte erstellen."),
     PluginMenu("Create Scatter Plot"),
     PluginMenu("cs", "Vytvořit 'Scatter Plot'"),
     PluginMenu("de", "Streudiagramm erstellen")]
    public class ScatterPlotPlugin :IValueListFunction {

        /// <summary>
        /// Nothing is checked or changed here, so the result depends entirely on ScatterGraph.
        /// </summary>
        public List<Control> Do(SmpMeasNameDB record, QUADETOR.Types.DateRange range, 
                                List<ArchProps> ArchProps, IDataSource ds, 
                                DockManager DM, IOperationManager opManager, 
                                IDisposable session, bool showMesages) {
            // Arguments pass in the same order, so a change to CreateScatterPlots's parameter list
            // must be matched here.
            return ScatterGraph.CreateScatterPlots(record, range, ArchProps, ds, DM, opManager, session, showMesages);
        }
    } // class ScatterPlotPlugin
} // namespace ScatterPlot
