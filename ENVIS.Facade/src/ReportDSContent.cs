/*
 * Builds an archive-content graph for one record and adds it to a summary graph shared through the
 * ref parameter. The summary is created on the first call, when Summary is null. Data is loaded
 * over the range widened by one eighth on each side, while the scale is set from the original
 * range. For example, an 8-hour range loads from 1 hour before to 1 hour after.
 */
using System;
using ENVIS.DAL;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using System.Collections.Generic;
using System.Windows.Forms;
using ZedGraph;
using ReportInterval = QUADETOR.Structures.ReportInterval;

namespace ENVIS.Facade
{
    public class ReportDSContent
    {
        public static ArchivesContentGraph CreateGraph(SmpMeasNameDB record, DateRange range, IDataSource ds,
            IDisposable session, List<SmpArchiveTypes> archs, ReportInterval interval,ref ArchivesContentGraph Summary)
        {
            if (Summary == null)
            {
                Summary = new ArchivesContentGraph();
                Summary.GraphPane.Border.IsVisible = false;
                ((Control)Summary).Width = 650;
            }

            ArchivesContentGraph gac = new ArchivesContentGraph();
            gac.GraphPane.Border.IsVisible = false;
            ((Control)gac).Width = 650;

            DateRange myRange = null;
            if (range != null)
            {
                double range_seconds = (range.DateMax - range.DateMin).TotalSeconds;
                myRange = new DateRange(range.DateMin.AddSeconds(-range_seconds / 8),
                    range.DateMax.AddSeconds(range_seconds / 8));
            }

            ((Control)gac).Height = gac.CreateGraph(record, archs
                , session, myRange, ds.DataStore
                , new ArchivesContentGraph.GetRows(ds.GetRows), new ArchivesContentGraph.GetRowsCount(ds.GetRowsCount));

            // This line reads range even when it was null above. The interval's value is cast to
            // the model's enum to pick the matching interval.
            gac.SetScale(range.DateMin, range.DateMax, ENVIS.Model.ReportInterval.GetByValue((ENVIS.Model.ReportIntervalEnum)interval.Value));

            Summary.AddGraph(gac);

            return gac;
        }
    }
}
