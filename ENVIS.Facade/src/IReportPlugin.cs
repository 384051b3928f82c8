using System;
using System.Collections.Generic;
using QUADETOR.Types;
using DevExpress.XtraReports;
using DevExpress.Xpo;
using DevExpress.XtraReports.UI;
using QUADETOR.Structures;
using QUADETOR.GUILib.TT.Reports;
using ENVIS.Model;
using ReportInterval = QUADETOR.Structures.ReportInterval;

namespace ENVIS.Facade
{
    /// <summary>
    /// Rozhraní pro plug-in pro přidání záznamu do tiskové sestavy
    /// </summary>
    public interface IReportPlugin
    {
        /// <summary>
        /// Tabulka nastavení
        /// </summary>
        ReportPage SettingPanel { get; }

        /// <summary>
        /// Vytvoření reportu
        /// </summary>
        /// <param name="records"></param>
        /// <param name="range"></param>
        /// <param name="ds"></param>
        /// <param name="session"></param>
        /// <param name="interval"></param>
        /// <param name="opManager"></param>
        /// <returns></returns>
        XRSubreport CreateReport(List<SmpMeasNameDB> records, DateRange range, IDataSource ds, IDisposable session, ReportInterval interval, IOperationManager opManager);
    }
}
