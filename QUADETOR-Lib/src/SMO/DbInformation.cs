/*
 * Wraps one SMO Database and its Server, both passed to the constructor, and exposes their values
 * one getter at a time. Every read goes to the SMO objects at call time, so each property succeeds
 * or fails on its own. Failures log the message at Error level and the stack trace at Debug level.
 * The numeric properties are not brought to one common unit.
 */
using QUADETOR.Structures.Hardware;
using QUADETOR.Types;
using System;

namespace QUADETOR.SMO
{
    /// <summary>
    /// Read-only view of one database and its server for display. Each property catches any
    /// failure, logs it and returns a fallback value instead: -1 for numbers, "N/A" for text,
    /// QUADETORTime.QuadetorInvalidTime for dates.
    /// </summary>
    public class DbInformation
    {
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DbInformation));

        #region Member variables

        /// <summary>
        /// Both references are stored as given, with no checks. If the database is null, every
        /// database property falls back through its catch.
        /// </summary>
        private Microsoft.SqlServer.Management.Smo.Database _db;
        private Microsoft.SqlServer.Management.Smo.Server _server;

        #endregion

        #region Constructors

        public DbInformation(Microsoft.SqlServer.Management.Smo.Server server, Microsoft.SqlServer.Management.Smo.Database database)
        {
            _db = database;
            _server = server;
        }

        #endregion
        public double spaceAvailable
        {
            get
            {
                try
                {
                    // SMO reports SpaceAvailable in kilobytes, so dividing by 1024.0 gives
                    // megabytes: for example, 2048 KB gives 2.0.
                    return _db.SpaceAvailable / 1024.0;
                }
                catch (Exception e)
                {
                    log.Error(e.Message);
                    log.Debug(e.StackTrace);
                }

                // Callers should read -1 as "unavailable" and not as a size.
                return -1;
            }
        }

        public double size
        {
            get
            {
                try
                {
                    // The SMO Size figure is multiplied by 1000 here, so 2.5 becomes 2500. This
                    // differs from spaceAvailable, which divides by 1024.
                    return _db.Size * 1000;
                }
                catch (Exception e)
                {
                    log.Error(e.Message);
                    log.Debug(e.StackTrace);
                }
                return -1;
            }
        }

        public string userName
        {
            get
            {
                try
                {
                    return _db.UserName;
                }
                catch (Exception e)
                {
                    log.Error(e.Message);
                    log.Debug(e.StackTrace);
                }
                return "N/A";
            }
        }
        /// <summary>
        /// SMO's database version number, or -1 when it cannot be read.
        /// </summary>
        public int version
        {
            get
            {
                try
                {
                    return _db.Version;
                }
                catch (Exception e)
                {
                    log.Error(e.Message);
                    log.Debug(e.StackTrace);
                }
                return -1;
            }
        }
        public DateTime createDate
        {
            get
            {
                try
                {
                    return _db.CreateDate;
                }
                catch (Exception e)
                {
                    log.Error(e.Message);
                    log.Debug(e.StackTrace);
                }
                // A marker date, not a real creation time. Callers must compare against
                // QuadetorInvalidTime instead of formatting it.
                return QUADETORTime.QuadetorInvalidTime;
            }
        }

        public double dataSpaceUsage
        {
            get
            {
                try
                {
                    // Returned exactly as SMO gives it, with no scaling.
                    return _db.DataSpaceUsage;
                }
                catch (Exception e)
                {
                    log.Error(e.Message);
                    log.Debug(e.StackTrace);
                }
                return -1;
            }
        }

        public DateTime lastBackupTime
        {
            get
            {
                try
                {
                    return _db.LastBackupDate;
                }
                catch (Exception e)
                {
                    log.Error(e.Message);
                    log.Debug(e.StackTrace);
                }
                // The marker only means the read failed. In every other case the SMO value is
                // passed through unchanged.
                return QUADETORTime.QuadetorInvalidTime;
            }
        }

        public string databaseName
        {
            get
            {
                try
                {
                    return _db.Name;
                }
                catch (Exception e)
                {
                    log.Error(e.Message);
                    log.Debug(e.StackTrace);
                }
                return "N/A";
            }
        }

        public string serverName
        {
            get
            {
                try
                {
                    // Server values come from the _server given to the constructor, not from the
                    // database's parent.
                    return _server.Name;
                }
                catch (Exception e)
                {
                    log.Error(e.Message);
                    log.Debug(e.StackTrace);
                }
                return "N/A";
            }
        }

        public string serverProduct
        {
            get
            {
                try
                {
                    // Product is read from the server's Information object. Any failure while
                    // reading it returns N/A.
                    return _server.Information.Product;
                }
                catch (Exception e)
                {
                    log.Error(e.Message);
                    log.Debug(e.StackTrace);
                }
                return "N/A";
            }
        }

    }


}
