/*
 * Holds either an archive structure given directly or a measurement record plus a time, and turns
 * the record into an archive only when Archive is first read. Each Set overload clears the state
 * of the other, so only one source is active at a time.
 */
using System;
using ENVIS;
using ENVIS.Model;
using ENVIS.DAL;
using QUADETOR.Types;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace ENVIS.App.UI_panels
{
    public class MainInfo
    {
        public SmpMeasNameDB Record;
        private QuadetorStructure _Archive;
        public DateTime Time = DateTime.MinValue;
        public bool zoomedData;

        public MainInfo()
        {

        }

        public void  Set(QuadetorStructure main)
        {
            _Archive = main;
            Time = DateTime.MinValue;
            Record = null;
        }

        public void Set(SmpMeasNameDB record, DateTime Time, bool zoomedData)
        {
            Record = record;
            this.Time = Time;
            this.zoomedData = zoomedData;
            _Archive = null;
        }

        public QuadetorStructure Archive
        {
            get
            {
                // Time must be after QUADETORTime.QuadetorInvalidTime; Set(QuadetorStructure) stores
                // DateTime.MinValue so a direct archive is returned as is.
                if(Record != null && Time > QUADETORTime.QuadetorInvalidTime)
                {
                    return GetMain();
                }
                return _Archive;
            }
        }

        private QuadetorStructure GetMain()
        {
            var archDescription = ArchDescriptionDB.CreateArchiveDescription(
                (byte)0,
                ((SmpIdentify)Record.identifyDB).Identifycation);
            // Returning here leaves Record set, so the next read of Archive tries the lookup
            // again.
            if(archDescription == null)
            {
                return null;
            }
            _Archive = MainForm.dataSource.FindRow(Record, archDescription, false, Time, !zoomedData, MainForm.dataSource.DefaultSession);
            // Clearing Record makes later reads return the stored _Archive without a second
            // lookup, even when FindRow gave null.
            Record = null;
            return _Archive;
        }
    }
}
