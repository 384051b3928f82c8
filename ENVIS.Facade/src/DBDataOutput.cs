/*
 * Persists a measurement record, its configurations and archive rows to the database through the
 * business object taken from EnvisFacade.GetMRetisBll. SaveNewRecord stores the object, the
 * identify and the measurement name in that order and keeps the stored record, so later rows can
 * be re-keyed to it. SaveRow routes each row by type: SIMON main rows are gathered into an
 * SmpMainPack, oscilogram and trend rows go through combiners, and the other listed types get
 * their key's measName set to the stored record. Rows still present after routing are stored with
 * AddXPliteObject. FinishAndClose must come last, because it saves the open pack and drains both
 * combiners.
 */
using System;
using ENVIS.Model;
using QUADETOR.Structures;
using DevExpress.Xpo;
using ENVIS.Business;

namespace ENVIS.Facade
{
    public class DBDataOutput : IDataOutput
    {
        /// <summary>
        /// Business-layer object set by the parameterless constructor. SaveRow and SaveNewRecord
        /// use it for every database call.
        /// </summary>
        private EnvisBusiness b;
        /// <summary>
        /// Current batch of SIMON main rows. It stays null until the first such row arrives and is
        /// saved only when it is replaced or in FinishAndClose.
        /// </summary>
        private SmpMainPack pack;
        private PQOscilogramCombiner CombinerOsc = null;
        private PQTrendCombiner CombinerTrend = null;
        /// <summary>
        /// Set only by SaveNewRecord. While it is null, packed and combined rows use their own
        /// key.measName, and the re-keying branch in SaveRow is skipped.
        /// </summary>
        private SmpMeasNameDB record;
        /// <summary>
        /// Chains to this() so that b is assigned before SaveNewRecord uses it.
        /// </summary>
        public DBDataOutput(SmpMeasNameDB record): this()
        {
            this.SaveNewRecord(record);
        }

		public DBDataOutput()
        {
            b = EnvisFacade.GetMRetisBll;
        }

        /// <summary>
        /// Each of the three explicit null checks throws a NullReferenceException with its own
        /// message before anything is written.
        /// </summary>
        public SmpMeasNameDB SaveNewRecord(SmpMeasNameDB record)
        {
            if (record == null)
            {
                throw new NullReferenceException("Record can't be null!");
            }
            if (record.identifyDB == null)
            {
                throw new NullReferenceException("Identify can't be null!");
            }
            if (record.identifyDB.objekt == null)
            {
                throw new NullReferenceException("Object can't be null!");
            }
            // The value returned by AddObject replaces the object on the identify before the
            // identify is saved. Likewise, the returned identify replaces the one on the record
            // before the measurement name is saved.
            record.identifyDB.objekt = this.b.AddObject(record.identifyDB.objekt);
            
            record.identifyDB = this.b.AddIdentify(record.identifyDB);
            
            this.record = this.b.AddMeasName(record);
            return this.record;
        }

        /// <summary>
        /// Each config is passed to AddConfigs, and its array slot is overwritten with the returned
        /// instance, so the caller's array holds the returned configs afterwards. A null array does
        /// nothing.
        /// </summary>
        public void SaveNewArvhive(Model.ArchDescriptionDB archive, QuadetorStructure[] Configs)
        {
            if (Configs != null)
            {
                for (int i = 0; i < Configs.Length; i++)
                {
                    QuadetorStructure tmp = this.b.AddConfigs(Configs[i]);
                    Configs[i] = tmp;
                }
            }
        }

        /// <summary>
        /// Configs are handled first, then each row goes through SaveRow in enumeration order.
        /// </summary>
        public void SaveNewArvhive(ArchDescriptionDB archive, QuadetorStructure[] Configs, RowCollection Rows)
        {
            SaveNewArvhive(archive, Configs);
            foreach (QuadetorStructure r in Rows)
            {
                SaveRow(r);
            }
        }

        /// <summary>
        /// Returns true when the row was accepted or held back by a combiner. Otherwise it returns
        /// the result of the pack or of AddXPliteObject.
        /// </summary>
        public bool SaveRow(QuadetorStructure row)
        {
            
            // The row's session is used only when a new SmpMainPack has to be created.
            Session sess = row.Session;
            if (row is SmpSimonMainDBBase)
            {
                SmpSimonMainDBBase data = (SmpSimonMainDBBase)row;
                SmpMeasNameDB rec = record == null ? data.key.measName : record;
                bool saved = true;
                // A new pack is started when none exists or when the config or measurement name
                // differs from the current pack's. For example, rows A(conf1), B(conf1), C(conf2):
                // A creates a pack, B is appended, C saves the pack holding A and B, and a new
                // pack is started for C.
                if (pack == null)
                {
                    pack = new SmpMainPack(data.conf, sess, rec, data is SIMONArchiveMainDB);
                }
                else if (pack.configs != data.conf ||
                    pack.measName != rec)
                {
                    saved = pack.Save();
                    pack = new SmpMainPack(data.conf, sess, rec, data is SIMONArchiveMainDB);
                }
                // Packed rows are returned here and never reach AddXPliteObject. The row goes into
                // the new pack even when saving the previous one failed; that failure returns false.
                return pack.addData(data.toByteArray()) && saved;
            }
            else if (row is SmpArchivePqOscilogramDB)
            {
                SmpArchivePqOscilogramDB data = row as SmpArchivePqOscilogramDB;
                if (CombinerOsc == null)
                {
                    CombinerOsc = new PQOscilogramCombiner();
                }
                // The combiner returns either a row to store or null. A null result reaches the
                // final line and makes SaveRow return true without storing anything.
                row = CombinerOsc.Add(data, record == null ? data.key.measName : record, data.conf);
            }
            else if (row is SmpArchivePqEventTrendArchiveDB)
            {
                SmpArchivePqEventTrendArchiveDB data = row as SmpArchivePqEventTrendArchiveDB;
                if (CombinerTrend == null)
                {
                    CombinerTrend = new PQTrendCombiner();
                }
                row = CombinerTrend.Add(data, record == null ? data.key.measName : record, data.conf);
            }
			else if (record != null)
            {
            	// Each branch reads the row's key, sets its measName to the saved record and
            	// assigns the key back. Row types not listed here are stored unchanged.
            	if(row is SmpArchiveLogDB)
            	{
            		SmpArchiveLogDB data = row as SmpArchiveLogDB;
            		SmpArchiveLOGDBKey key = data.key;
            		key.measName = record;
            		data.key = key;
            	}
				else if(row is SmpArchiveJaltaroDB)
            	{
            		SmpArchiveJaltaroDB data = row as SmpArchiveJaltaroDB;
            		SmpArchiveDBKey key = data.key;
            		key.measName = record;
            		data.key = key;
            	}
				else if(row is SmpArchivePmaxDB)
            	{
            		SmpArchivePmaxDB data = row as SmpArchivePmaxDB;
            		SmpArchiveDBKey key = data.key;
            		key.measName = record;
            		data.key = key;
            	}
				else if(row is SmpArchivePQEventDB)
            	{
            		SmpArchivePQEventDB data = row as SmpArchivePQEventDB;
            		SmpArchivePQEventDBKey key = data.key;
            		key.measName = record;
            		data.key = key;
            	}
				else if(row is SmpArchivePQMainDB)
            	{
            		SmpArchivePQMainDB data = row as SmpArchivePQMainDB;
            		SmpArchiveDBKey key = data.key;
            		key.measName = record;
            		data.key = key;
            	}
				else if(row is SmpArchiveSMProfileRecDB)
            	{
            		SmpArchiveSMProfileRecDB data = row as SmpArchiveSMProfileRecDB;
            		SmpArchiveSMProfileRecDBKey key = data.key;
            		key.measName = record;
            		data.key = key;
            	}
				else if(row is SmyzArchiveDataDB)
            	{
            		SmyzArchiveDataDB data = row as SmyzArchiveDataDB;
            		SmyArchiveDBKey key = data.key;
            		key.measName = record;
            		data.key = key;
            	}
				else if(row is SmyzJaltaroActDataDB)
            	{
            		SmyzJaltaroActDataDB data = row as SmyzJaltaroActDataDB;
            		SmyzJaltaroActDataDBKey key = data.key;
            		key.measName = record;
            		data.key = key;
            	}
				else if(row is PA33ArchivedActDataDB)
            	{
            		PA33ArchivedActDataDB data = row as PA33ArchivedActDataDB;
            		PA33ArchiveDBKey key = data.key;
            		key.measName = record;
            		data.key = key;
            	}
				else if(row is NovStateDB)
            	{
            		NovStateDB data = row as NovStateDB;
            		NovStateDBKey key = data.key;
            		key.measName = record;
            		data.key = key;
            	}
				else if(row is SmlmnAllActDataDB)
            	{
            		SmlmnAllActDataDB data = row as SmlmnAllActDataDB;
            		SmlmnAllActDataDBKey key = data.key;
            		key.measName = record;
            		data.key = key;
            	}
				else if(row is NRCstatusDB)
            	{
            		// These two types have their key's measName set in place, without reading the
            		// key and assigning it back.
            		NRCstatusDB data = row as NRCstatusDB;
            		data.key.measName = record;
            	}
				else if(row is SMCActDataDB)
            	{
            		SMCActDataDB data = row as SMCActDataDB;
            		data.key.measName = record;
            	}
            }
            
            // Rows of any other type reach this line without re-keying when no record was saved.
            return row == null ? true : this.b.AddXPliteObject(row);
        }

        /// <summary>
        /// The results of the pack save and both combiner flushes are combined with &amp;=, so
        /// every step runs even after an earlier one fails. One generic exception is thrown at the
        /// end if any step failed.
        /// </summary>
        public void FinishAndClose()
        {
            bool done = true;
            if (pack != null)
            {
                done = pack.Save();
            }
            if (CombinerOsc != null)
            {
                // The cast selects the single-argument Add overload for a null argument. Any
                // non-null row it returns is stored, and the result is folded into done.
                SmpArchivePqOscilogramDB osc = CombinerOsc.Add((SmpArchivePqOscilogramDB)null);
                if (osc != null)
                {
                    done &= EnvisFacade.GetMRetisBll.AddXPliteObject(osc);
                }
            }
            if (CombinerTrend != null)
            {
                SmpArchivePqEventTrendArchiveDB trend = CombinerTrend.Add((SmpArchivePqEventTrendArchiveDB)null);
                if (trend != null)
                {
                    done &= EnvisFacade.GetMRetisBll.AddXPliteObject(trend);
                }
            }
            if (!done)
            {
                throw new Exception("An error occurred during saving objects!");
            }
        }
    }
}
