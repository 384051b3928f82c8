using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace HeatMap3D.eplug
{
    /// <summary>
    /// Plugin entry point registered with the plugin manager; the menu and description attributes
    /// supply the localized texts shown in the application.
    /// </summary>
    [PluginID(261)]
    [PluginDescAttribute("HeatMap", "Create graph with minimal, average and maximal value for selected Values.")]
    [PluginDescAttribute("cs", "HeatMap", "Vytvoří graf s minimální, průměrnou a maximální hodnotou pro vybrané veličiny")]
    [PluginDescAttribute("de", "HeatMap Graphen", "Graph mit Min, Max und AVG für ausgewählte Werte erstellen.")]
    [PluginMenuAttribute("Create HeatMap")]
    [PluginMenuAttribute("cs", "Vytvořit HeatMap")]
    [PluginMenuAttribute("de", "HeatMap Graphen erstellen")]
    public class HeatMap3DPlugin : IValueListFunction
    {
        ///<summary>
        ///Entry method called by plugin manager from gui application
        ///</summary>
        ///<param name="record">Measurement whose data are to be plotted</param>
        ///<param name="range">Range of data to be plotted, when null it is taken from the interval setting or from the data source</param>
        ///<param name="ArchProps">Archives with selected quantities to be plotted</param>
        ///<param name="ds">DS for data download</param>
        ///<param name="DM">Dock manager, when different from null, panels with plots are added to it</param>
        ///<param name="opManager">Object for displaying activity progress</param>
        ///<param name="session">Session to be used, when null a new one is created from DS</param>
        ///<param name="showMesages">Option to suppress error messages display</param>
        ///<returns>Created controls or null</returns>
        public System.Collections.Generic.List<System.Windows.Forms.Control> Do(SmpMeasNameDB record, DateRange range, List<ArchProps> ArchProps, IDataSource ds, DevExpress.XtraBars.Docking.DockManager DM, IOperationManager opManager, IDisposable session, bool showMesages)
        {
            // The interval setting is read from the main form here, so CreateGraf receives null
            // when that form has no Interval field.
            return HeatMapWPF.CreateGraf(record, range, ArchProps, ds, DM, opManager, session, showMesages, GetInterval());
        }

        /// <summary>
        /// Metoda hledá v hlavním formuláři nastavení intervalu
        /// </summary>
        /// <returns></returns>
        private QUADETOR.GUILib.IntervalSetting GetInterval()
        {
            // Any reflection or form lookup failure is swallowed and treated as "no interval
            // setting", which makes GetSetting fall back to automatic division and aggregation.
            try
            {
                var form = Application.OpenForms[0];
                // Only the first open form is searched and only for a field literally named
                // Interval; a property of that name is not found by GetField.
                var field = Application.OpenForms?[0]?.GetType()?.GetField("Interval");
                if (field == null)
                {
                    return null;
                }
                var comp = field.GetValue(form);
                return comp as QUADETOR.GUILib.IntervalSetting;
            }
            catch
            {
            }

            return null;
        }
    }
}
