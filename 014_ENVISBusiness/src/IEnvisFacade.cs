using System;
using System.ComponentModel;
using ENVIS.Model;
using QUADETOR.Types;

namespace ENVIS.Business
{
    /// <summary>
    /// The facade (ENVIS.Facade.EnvisFacade) as the layers below it see it: StoreClass hands a
    /// finished download to ExportData to write the destination file (.cea, .csv, .xls).
    /// </summary>
    public interface IEnvisFacade
    {
        QUADETOR.Types.DateRange ExportData(BackgroundWorker bw, ExportConfig exportConfig, SmpMeasNameDB[] measName, IInstrumentList[] objectsToXml, object ds, SmpArchiveTypes[] arch, QUADETOR.Types.DateRange range, string[] Props, object filters, ENVIS.Model.ReportInterval divison, uint aggMain, uint aggPQ, uint aggJaltaro, bool roundTime, bool syncTick, int average, EEnergyAggType eType, bool fixRatio, bool conversations, out string ResultMessage, Action<string> OnFileFinish);
    }
}
