using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

using Microsoft.Data.SqlClient;
using Microsoft.Data.SqlTypes;
using System.Data;
using DevExpress.Xpo.DB;
using System.ComponentModel;
using System.Diagnostics;
using log4net;
using System.IO;
using QUADETOR;
using QUADETOR.Files;


namespace ENVIS.Model {
    public partial class UniDataStoreDB : UniDataStore {

        public override UniArchiveBinPack BinPackToWrite(SmpMeasNameDB rec, byte archID, DateTime time, ref DateTime from, ref DateTime to, UniArchiveDefinition uad, uint period, Session s, object txContext, bool directFS, bool DBReload, ref int savedOtherUTD, ref uint savedOtherPeriod) {
            if (!isDataColumn) directFS = false;//long texts cannot be streamed

            //Lock
            s.ExecuteNonQuery(string.Format("SELECT TOP 1 1 FROM dbo.UniArchiveBinPack WITH(XLOCK, ROWLOCK) WHERE keymeasName={0} and keyArchID={1}", rec.Id, archID));

            //Nacti soubory před a za aktuálním časem
            //do prevBP a nextBP
            UniArchiveBinPack prevBP = null, nextBP = null, curBP = null;
            if (DBReload) {
                //prevBP
                SelectedData sd;
                sd = s.ExecuteQuery(string.Format("SELECT TOP 2 [keyTime],[ArchDef],[Count],[endTime],[Period],[TimeIndexes] FROM dbo.UniArchiveBinPack WHERE keymeasName={0} and keyArchID={1} and keyTime <= '{2:yyyy-MM-dd HH\':\'mm\':\'ss.fff}' and endTime > '{3:yyyy-MM-dd HH\':\'mm\':\'ss.fff}' order by keyTime desc", rec.Id, archID, time, from));
                if (sd != null && sd.ResultSet.Length > 0 && sd.ResultSet[0].Rows.Length > 0) {
                    object[] ssd = sd.ResultSet[0].Rows[0].Values;
                    UniArchiveBinPack r = new UniArchiveBinPack(s);
                    UniArchiveKey rk = new UniArchiveKey() { measName = rec, ArchID = archID };
                    rk.Time = (DateTime)ssd[0];
                    r.key = rk;
                    r.ArchDef = s.GetObjectByKey<UniArchiveDefinition>((int)ssd[1]);
                    r.Count = (uint)(decimal)ssd[2];
                    r.endTime = (DateTime)ssd[3];
                    r.Period = (uint)(decimal)ssd[4];
                    r.TimeIndexes = (byte[])ssd[5];
                    UniArchiveBinPack a = r;
                    if (time <= a.endTime) { curBP = a; if (sd.ResultSet[0].Rows.Length > 1) { ssd = sd.ResultSet[0].Rows[1].Values; UniArchiveBinPack r1 = new UniArchiveBinPack(s); UniArchiveKey rk1 = new UniArchiveKey() { measName = rec, ArchID = archID }; rk1.Time = (DateTime)ssd[0]; r1.key = rk1; r1.ArchDef = s.GetObjectByKey<UniArchiveDefinition>((int)ssd[1]); r1.Count = (uint)(decimal)ssd[2]; r1.endTime = (DateTime)ssd[3]; r1.Period = (uint)(decimal)ssd[4]; r1.TimeIndexes = (byte[])ssd[5]; prevBP = r1; } }
                    else prevBP = a;
                }

                //nextBP
                sd = s.ExecuteQuery(string.Format("SELECT TOP 1 [keyTime],[ArchDef],[Count],[endTime],[Period],[TimeIndexes] FROM dbo.UniArchiveBinPack WHERE keymeasName={0} and keyArchID={1} and keyTime > '{2:yyyy-MM-dd HH\':\'mm\':\'ss.fff}' and keyTime <= '{3:yyyy-MM-dd HH\':\'mm\':\'ss.fff}' order by keyTime asc", rec.Id, archID, time, to));
                if (sd != null && sd.ResultSet.Length > 0 && sd.ResultSet[0].Rows.Length > 0 && sd.ResultSet[0].Rows[0].Values.Length == 6) {
                    object[] ssd = sd.ResultSet[0].Rows[0].Values;
                    UniArchiveBinPack r = new UniArchiveBinPack(s);
                    UniArchiveKey rk = new UniArchiveKey() { measName = rec, ArchID = archID };
                    rk.Time = (DateTime)ssd[0];
                    r.key = rk;
                    r.ArchDef = s.GetObjectByKey<UniArchiveDefinition>((int)ssd[1]);
                    r.Count = (uint)(decimal)ssd[2];
                    r.endTime = (DateTime)ssd[3];
                    r.Period = (uint)(decimal)ssd[4];
                    r.TimeIndexes = (byte[])ssd[5];
                    nextBP = r;
                }
            } else {
                CriteriaOperator co;
                CriteriaOperator where = new BinaryOperator("key.measName.Id", rec.Id);
                where &= new BinaryOperator("key.ArchID", archID);

                XPCollection<UniArchiveBinPack> ret;

                //Find Prev
                co = new BinaryOperator("key.Time", time, BinaryOperatorType.LessOrEqual) & new BinaryOperator("endTime", from, BinaryOperatorType.Greater) & where;
                ret = new XPCollection<UniArchiveBinPack>(s, co, new SortProperty("key.Time", DevExpress.Xpo.DB.SortingDirection.Descending));
                ret.TopReturnedObjects = 2;
                if (ret.Count > 0) {
                    UniArchiveBinPack a = ret[0];
                    if (time <= a.endTime) { curBP = a; if (ret.Count > 1) { prevBP = ret[1]; } }
                    else prevBP = a;
                }
                ret.Dispose();

                //Find Next
                co = new BinaryOperator("key.Time", time, BinaryOperatorType.Greater) & new BinaryOperator("key.Time", to, BinaryOperatorType.LessOrEqual) & where;
                ret = new XPCollection<UniArchiveBinPack>(s, co, new SortProperty("key.Time", DevExpress.Xpo.DB.SortingDirection.Ascending));
                ret.TopReturnedObjects = 1;
                if (ret.Count > 0) {
                    nextBP = ret[0];
                }
                ret.Dispose();
            }



            //Zjistit jestli mohu data přidat bp, nebo má dojít k uzavření bp
            UniArchiveBinPack arch = null;
            if (curBP != null) {
                if (curBP.Period == period && SameUAD(curBP, uad)) {
                    arch = curBP;
                    //Ulozi se cas cely blok
                    if (curBP.key.Time < from || curBP.endTime > to) {
                        from = curBP.key.Time.AddMilliseconds(-1);
                        to = curBP.endTime;
                    }
                } else {
                    from = curBP.key.Time.AddMilliseconds(-1);
                    to = curBP.endTime;
                    savedOtherUTD = curBP.ArchDef.Id;
                    savedOtherPeriod = curBP.Period;
                    return null;
                }
            } else if (prevBP != null && prevBP.ArchDef == uad && prevBP.Period == period && prevBP.key.Time > from) {
                arch = prevBP;
            } else if (nextBP != null && nextBP.ArchDef == uad && nextBP.Period == period && nextBP.endTime <= to) {
                arch = nextBP;
            }
            //Omez mimo interval
            if (prevBP != null && prevBP != arch) { from = prevBP.endTime; }
            if (nextBP != null && nextBP != arch) { to = nextBP.key.Time.AddMilliseconds(-1); }



            bool isTx = txContext is byte[];
            object path = null;
            bool doCreate = (arch == null);
            if (doCreate) {
                if (isDataColumn) {
                    System.Diagnostics.Stopwatch st=new Stopwatch();
                    st.Start();
                    int count = s.ExecuteNonQuery(string.Format("UPDATE dbo.[UniArchiveBinPack] SET [Data]+=[DataBuf], [DataBuf]=0x WHERE keymeasName = {0} and keyArchID = {1} and keyTime < '{2:yyyy-MM-dd HH\':\'mm\':\'ss.fff}' and datalength([DataBuf])>0 and [Data] is not NULL", rec.Id, archID, time));
                    count = s.ExecuteNonQuery(string.Format("UPDATE dbo.[UniArchiveBinPack] SET [Data]=[DataBuf], [DataBuf]=0x WHERE keymeasName = {0} and keyArchID = {1} and keyTime < '{2:yyyy-MM-dd HH\':\'mm\':\'ss.fff}' and [Data] is NULL", rec.Id, archID, time));
                    if (count != 0) log.Debug($"[Data] is NULL in {count} rows where keymeasName = {rec.Id} and keyArchID = {archID} and keyTime < '{time:yyyy-MM-dd HH\':\'mm\':\'ss.fff}'");
                    st.Stop();
                    log.Debug("UPDATE dbo.[UniArchiveBinPack] SET [Data]+=[DataBuf]... in"+ st.Elapsed.ToString());

                    if (directFS && isTx)
                        path = s.ExecuteScalar(string.Format("INSERT INTO dbo.[UniArchiveBinPack](keymeasName,keyArchID,keyTime,ArchDef,Count,endTime,Period,TimeIndexes,Data,StreamId,DataBuf) output inserted.Data.PathName() VALUES ({0}, {1}, '{2:yyyy-MM-dd HH\':\'mm\':\'ss.fff}', {3}, 0, '{2:yyyy-MM-dd HH\':\'mm\':\'ss.fff}', {4}, NULL, 0x, newid(), 0x);", rec.Id, archID, time, uad.Id, period));
                    else
                        s.ExecuteNonQuery(string.Format("INSERT INTO dbo.[UniArchiveBinPack](keymeasName,keyArchID,keyTime,ArchDef,Count,endTime,Period,TimeIndexes,Data,StreamId,DataBuf) VALUES ({0}, {1}, '{2:yyyy-MM-dd HH\':\'mm\':\'ss.fff}', {3}, 0, '{2:yyyy-MM-dd HH\':\'mm\':\'ss.fff}', {4}, NULL, 0x, newid(), 0x);", rec.Id, archID, time, uad.Id, period));

                } else s.ExecuteNonQuery(string.Format("INSERT INTO dbo.[UniArchiveBinPack](keymeasName,keyArchID,keyTime,ArchDef,Count,endTime,Period,TimeIndexes,StreamId,DataBuf) VALUES ({0}, {1}, '{2:yyyy-MM-dd HH\':\'mm\':\'ss.fff}', {3}, 0, '{2:yyyy-MM-dd HH\':\'mm\':\'ss.fff}', {4}, NULL, newid(), 0x);", rec.Id, archID, time, uad.Id, period));

                CriteriaOperator co = GetCO(rec, uad, archID, period);
                XPCollection<UniArchiveBinPack> ret = new XPCollection<UniArchiveBinPack>(s, co & new BetweenOperator("key.Time", time.AddMilliseconds(-5), time.AddMilliseconds(5)));
                foreach (UniArchiveBinPack uabp in ret) if (uabp.key.Time == time) { arch = uabp; break; }
                ret.Dispose();
            }

            //now open
            string where2 = string.Format("keymeasName = {0} and keyTime = '{1:yyyy-MM-dd HH\':\'mm\':\'ss.fff}' and keyArchID = {2}", rec.Id, arch.key.Time, archID);
            if (directFS) {
                Stream data = null;
                if (isTx) {
                    if (!doCreate) {
                        path = s.ExecuteScalar(string.Format("DECLARE @len int;DECLARE @path nvarchar(max);SELECT TOP 1 @path=Data.PathName(), @len = Datalength(DataBuf) FROM dbo.[UniArchiveBinPack] WHERE {0};IF (@len>0) UPDATE dbo.[UniArchiveBinPack] SET [Data]+=[DataBuf], [DataBuf]=0x WHERE {0};SELECT @path", where2));
                    }
                    try {
                        data = new SqlFileStream(path as string, (byte[])txContext, FileAccess.ReadWrite);
                        data.Seek(0, SeekOrigin.End);//pro jistotu
                        arch.stream = new BufferedStream(data, 256 * 1024);
                        return arch;
                    } catch (Exception ex) {
                        if (data != null) { data.Close(); }
                        data = null;
                        log.Error("Can't use SqlFileStream!", ex);
                        canUseSqlFileStreaming = false;
                        if (ex is Win32Exception) {
                            Win32Exception ex2 = (Win32Exception)ex;
                            if (ex2.NativeErrorCode == 112 || ex2.NativeErrorCode == 39) {
                                //0x70 = ERROR_DISK_FULL 39 = disk is full
                                throw;
                            }
                        }

                        if (ex is SqlException) {
                            SqlException ex2 = (SqlException)ex;
                            if (ex2.Number >= 1101 && ex2.Number <= 1105) {
                                //"The database reached the size quota" alebo nespravny filegroup
                                throw;
                            }
                        }
                    }
                }

                if (data == null) {
                    long len = 0;
                    if (!doCreate) {
                        path = s.ExecuteScalar("SELECT DATALENGTH([Data])+DATALENGTH([DataBuf]) FROM dbo.[UniArchiveBinPack] WHERE " + where2);
                        if (path is long) len = (long)path; else if (path is int) len = (int)path;
                    }

                    if (len <= 1024 * 1024) {
                        MyMemoryStream mms = new MyMemoryStream(33 * 1000000, 277 * 1000000);
                        SelectedData sd = s.ExecuteQuery("SELECT [Data],[DataBuf] FROM dbo.[UniArchiveBinPack] WHERE " + where2);
                        object[] row = sd.ResultSet[0].Rows[0].Values;
                        byte[] bytes = row[0] as byte[];
                        if (bytes != null) mms.Write(bytes, 0, bytes.Length);
                        bytes = row[1] as byte[];
                        if (bytes != null) mms.Write(bytes, 0, bytes.Length);

                        arch.stream = mms;
                        return arch;
                    }
                }
            }

            BufferedStream ret2 = new BufferedStream(new DBStreamX(where2, s, txContext as byte[], isDataColumn, this), 256 * 1024);
            ret2.Seek(0, SeekOrigin.End);//pro jistotu
            arch.stream = ret2;
            return arch;
        }
        public override void CommitBinPack(UniArchiveBinPack pack, DateTime newKeyTime, Session s) {
            if (pack.stream is MyMemoryStream) {
                MyMemoryStream mystrm=pack.stream as MyMemoryStream;
                if (mystrm != null) {
                    mystrm.Position = 0;
                    string sqlWhere = string.Format(" WHERE keymeasName = {0} and keyTime = '{1:yyyy-MM-dd HH\':\'mm\':\'ss.fff}' and keyArchID = {2}", pack.key.measName.Id, pack.key.Time, pack.key.ArchID);
                    string sql = string.Format("UPDATE dbo.UniArchiveBinPack SET keyTime = '{0:yyyy-MM-dd HH\':\'mm\':\'ss.fff}', TimeIndexes = {1}, Count = {2}, endTime = '{3:yyyy-MM-dd HH\':\'mm\':\'ss.fff}', DataBuf=0x, Data = @b", newKeyTime, pack.GetHexTimeIndexes(), pack.Count, pack.endTime) + sqlWhere;
                    using (SqlCommand cmd = (s.Connection as SqlConnection).CreateCommand()) {
                        cmd.Transaction = GetTransaction(s);
                        cmd.CommandText = sql;
                        cmd.Parameters.Add("@b", System.Data.SqlDbType.VarBinary, (int)mystrm.Length).Value = mystrm.GetBuffer();
                        cmd.ExecuteNonQuery();
                    }
                    mystrm = null;
                }
                pack.CloseStream();
            } else {
                pack.CloseStream();
                string sqlWhere = string.Format(" WHERE keymeasName = {0} and keyTime = '{1:yyyy-MM-dd HH\':\'mm\':\'ss.fff}' and keyArchID = {2}", pack.key.measName.Id, pack.key.Time, pack.key.ArchID);
                string sql = string.Format("UPDATE dbo.UniArchiveBinPack SET keyTime = '{0:yyyy-MM-dd HH\':\'mm\':\'ss.fff}', TimeIndexes = {1}, Count = {2}, endTime = '{3:yyyy-MM-dd HH\':\'mm\':\'ss.fff}'", newKeyTime, pack.GetHexTimeIndexes(), pack.Count, pack.endTime) + sqlWhere;
                s.ExecuteNonQuery(sql);
            }
        }

        public override void Finish() {
            FileStreamGC(s);
        }
        public static void FileStreamGC(Session s) {
            try {
                SqlConnection c = (s.Connection as SqlConnection);
                if (c != null && c.State != ConnectionState.Closed) {
                    s.ExecuteNonQuery("checkpoint;");
                }
            } catch (Exception ex) { LogFnc.LogDebug(ex,"FileStreamGC",
#if NETFRAMEWORK
                609
#endif
                ); }
        }
        public override void Close() { Finish(); }

        //
        //SmpMeasName
        //
        public override SmpMeasNameDB SaveRecord(SmpMeasNameDB record) {
            if (saveRecordD != null) return saveRecordD(record);
            return record;
        }

        //
        //Archiv/Arch to/od
        //
        public override List<UniArchiveDefinition> GetArchDefs(SmpMeasNameDB rec, byte arch, QUADETOR.Types.DateRange range) {
            Session s = rec.Session;
            List<UniArchiveDefinition> defs = new List<UniArchiveDefinition>();
            //Virtualni
            {
                VirtualArchKey key2 = new VirtualArchKey();
                key2.measName = rec;
                key2.ArchID = arch;
                VirtualArch vArch = s.GetObjectByKey<VirtualArch>(key2);
                if (vArch != null && vArch.ArchDef != null) {
                    defs.Add(vArch.ArchDef);
                    return defs;
                }
            }

            //normalni
            CriteriaOperator where = new BinaryOperator("key.measName", rec.Id);
            where &= new BinaryOperator("key.ArchID", arch);
            if (range != null) {
                where &= new BinaryOperator("endTime", range.DateMin, BinaryOperatorType.Greater);
                where &= new BinaryOperator("key.Time", range.DateMax, BinaryOperatorType.LessOrEqual);
            }
            var ids = ModelFunc.GetAllDistinct(where, typeof(UniArchiveBinPack), s, "ArchDef");
            foreach (object item in ids) {
                var ad = s.GetObjectByKey<UniArchiveDefinition>(item);
                if (ad != null) defs.Add(ad);
            }
            return defs;
        }



        public override QUADETOR.Types.DateRange GetDateRange(IInstrumentList objekt, byte arch) {
            if ((int)s.ExecuteScalar("IF OBJECT_ID('dbo.UniArchiveBinPack') IS NOT NULL SELECT 1 AS res ELSE SELECT 0 AS res") == 1) {
                CriteriaOperator where;
                if (objekt is SmpMeasNameDB) where = new BinaryOperator("key.measName", (objekt as SmpMeasNameDB).Id);
                else if (objekt is SmpIdentifyDB) where = new BinaryOperator("key.measName.identifyDB", (objekt as SmpIdentifyDB).Id);
                else if (objekt is SmpObjectDB) where = new BinaryOperator("key.measName.identifyDB.objekt", (objekt as SmpObjectDB).Id);
                else where = null;
                where &= new BinaryOperator("key.ArchID", arch);
                object min=s.Evaluate(typeof(UniArchiveBinPack), CriteriaOperator.Parse("Max(endTime)"), where);
                object max=s.Evaluate(typeof(UniArchiveBinPack), CriteriaOperator.Parse("Min(key.Time)"), where);
                if(min is DateTime && max is DateTime) return new QUADETOR.Types.DateRange((DateTime)max,(DateTime)min);

                //if empty then trying measName virtual arch
                if(objekt is SmpMeasNameDB) {
                    SmpMeasNameDB rec=objekt as SmpMeasNameDB;
                    if (rec.identifyDB.PropsTypeDB == QUADETOR.Lib.EPropsType.Virtual) {
                        VirtualArchKey key = new VirtualArchKey();
                        key.ArchID = arch;
                        key.measName = rec;
                        var vArch = s.GetObjectByKey<VirtualArch>(key);
                        if(vArch!=null && vArch.UsedRecs!=null && vArch.UsedRecs.Count>0) return GetDateRange(vArch.UsedRecs[0].Rec, vArch.UsedRecs[0].Arch);
                    }
                }
            }
            return null;
        }
        public override IList<UniArchiveBinPack> GetBinPacks(SmpMeasNameDB rec, byte arch, QUADETOR.Types.DateRange range, Session s) {
            CriteriaOperator where = new BinaryOperator("key.measName", rec.Id);
            where &= new BinaryOperator("key.ArchID", arch);
            if (range != null) {
                where &= new BinaryOperator("endTime", range.DateMin, BinaryOperatorType.GreaterOrEqual);
                where &= new BinaryOperator("key.Time", range.DateMax, BinaryOperatorType.LessOrEqual);
            }
            return new XPCollection<UniArchiveBinPack>(s, where, new SortProperty("key.Time", SortingDirection.Ascending));
        }
        public override UniArchiveBinPack FindBinPack(SmpMeasNameDB rec, byte arch, bool Descending, DateTime time, Session s) {
            CriteriaOperator where = new BinaryOperator("key.measName", rec.Id);
            where &= new BinaryOperator("key.ArchID", arch);
            if (Descending) where = where & new BinaryOperator("key.Time", time, BinaryOperatorType.LessOrEqual);
            else where = where & new BinaryOperator("endTime", time, BinaryOperatorType.GreaterOrEqual);
            XPCollection<UniArchiveBinPack> ret = new XPCollection<UniArchiveBinPack>(s, where, new SortProperty("key.Time", ((Descending) ? SortingDirection.Descending : SortingDirection.Ascending)));
            ret.TopReturnedObjects = 1;
            if (ret.Count < 1) return null; else return ret[0];
        }
        public override Stream GetStreamToRead(UniArchiveBinPack pack, Session session, object txContext) {
            return new BufferedStream(new DBStreamX(string.Format("keymeasName = {0} and keyArchID = {1} and keyTime = '{2:yyyy-MM-dd HH\':\'mm\':\'ss.fff}'", pack.key.measName.Id, pack.key.ArchID, pack.key.Time), session, txContext as byte[], isDataColumn, this), 256 * 1024);
        }


        private int GetID(Session s) {
            string str = s.ToString();
            int posB = str.LastIndexOf('(');
            int posE = str.LastIndexOf(')');
            string strID = str.Substring(posB + 1, posE - posB - 1);
            int id = 0;
            int.TryParse(strID, out id);
            return id;
        }

        public override object BeginTransaction(Session s) {
            if (isDataColumn) {
                object txContext = s.ExecuteScalar("SELECT GET_FILESTREAM_TRANSACTION_CONTEXT()");
                if (txContext is DBNull || txContext == null) {
                    s.ExplicitBeginTransaction();
                    txContext = s.ExecuteScalar("SELECT GET_FILESTREAM_TRANSACTION_CONTEXT()");
                } else {
                    int id = GetID(s);
                    if (!sesL.Contains(id)) log.Debug("Transaction is already runing!");
                }
                if (canUseSqlFileStreaming) return txContext; else return null;
            } else {
                if (GetTransaction(s) == null) s.ExplicitBeginTransaction(); else {
                    int id = GetID(s);
                    if (!sesL.Contains(id)) log.Debug("Transaction is already runing!");
                }
                return null;
            }
        }
        public override void CommitTransaction(Session s) {
            try {
                int id = GetID(s);
                if (!sesL.Contains(id)) { s.ExplicitCommitTransaction(); FileStreamGC(s); }
            } catch (Exception ex) {
                log.Debug("Can't Commit Transaction", ex);
                throw;
            }
        }
        public override void RollBackTransaction(Session s) {
            try {
                int id = GetID(s);
                if (!sesL.Contains(id)) { s.ExplicitRollbackTransaction(); FileStreamGC(s); }
            } catch (Exception ex) {
                log.Debug("Can't rollback Transaction", ex);
            }
        }
        public override object BeginTransactionG(Session s) {
            if (isDataColumn) {
                object txContext = s.ExecuteScalar("SELECT GET_FILESTREAM_TRANSACTION_CONTEXT()");
                if (txContext is DBNull || txContext == null) {
                    s.ExplicitBeginTransaction();
                    txContext = s.ExecuteScalar("SELECT GET_FILESTREAM_TRANSACTION_CONTEXT()");
                } else {
                    s.ExplicitRollbackTransaction();
                    s.ExplicitBeginTransaction();
                    txContext = s.ExecuteScalar("SELECT GET_FILESTREAM_TRANSACTION_CONTEXT()");
                    log.Error("Transaction is already runing. Rollback runnig and start newone!");
                }
                int id = GetID(s);
                if (!sesL.Contains(id)) sesL.Add(id);

                if (canUseSqlFileStreaming) return txContext; else return null;
            } else {
                if (GetTransaction(s) == null) s.ExplicitBeginTransaction(); else {
                    s.ExplicitRollbackTransaction();
                    s.ExplicitBeginTransaction();
                    log.Error("Transaction is already runing. Rollback runnig and start newone!");
                }
                int id = GetID(s);
                if (!sesL.Contains(id)) sesL.Add(id);

                return null;
            }
        }
        public override void CommitTransactionG(Session s) {
            try {
                int id = GetID(s);
                sesL.Remove(id);
                s.ExplicitCommitTransaction(); 
                FileStreamGC(s);
            } catch (Exception ex) {
                log.Debug("Can't Commit Transaction", ex);
                throw;
            }
        }
        public override void RollBackTransactionG(Session s) {
            try {
                int id = GetID(s);
                sesL.Remove(id);
                s.ExplicitRollbackTransaction(); FileStreamGC(s);
            } catch (Exception ex) {
                log.Debug("Can't rollback Transaction", ex);
            }
        }

        public override bool ExistSomeArchives(IInstrumentList objekt, byte arch, QUADETOR.Types.DateRange range, Session s) {
            CriteriaOperator where;
            if (objekt is SmpMeasNameDB) where = new BinaryOperator("key.measName", (objekt as SmpMeasNameDB).Id);
            else if (objekt is SmpIdentifyDB) where = new BinaryOperator("key.measName.identifyDB", (objekt as SmpIdentifyDB).Id);
            else if (objekt is SmpObjectDB) where = new BinaryOperator("key.measName.identifyDB.objekt", (objekt as SmpObjectDB).Id);
            else where = null;
            where &= new BinaryOperator("key.ArchID", arch);
            if (range != null) {
                where &= new BinaryOperator("endTime", range.DateMin, BinaryOperatorType.Greater);
                where &= new BinaryOperator("key.Time", range.DateMax, BinaryOperatorType.LessOrEqual);
            }

            if (s.FindObject<UniArchiveBinPack>(where) != null) return true;

            if (objekt is SmpMeasNameDB) {
                SmpMeasNameDB rec = objekt as SmpMeasNameDB;
                if (rec.identifyDB.PropsTypeDB == QUADETOR.Lib.EPropsType.Virtual) {
                    VirtualArchKey key = new VirtualArchKey();
                    key.ArchID = arch;
                    key.measName = rec;
                    var vArch = s.GetObjectByKey<VirtualArch>(key);
                    if (vArch != null && vArch.UsedRecs != null && vArch.UsedRecs.Count > 0) return ExistSomeArchives(vArch.UsedRecs[0].Rec, vArch.UsedRecs[0].Arch, range,s);
                }
            }
            return false;
        }
    }
}
