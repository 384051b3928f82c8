/*
 * Lets XPO code run with no database behind it. NullDataStore reports the schema as present,
 * returns null for every select and one zero result for every modification. DefaultSessionInit
 * installs NullDataStore as the default data layer, disposes any existing default session and
 * creates a new one, and returns true. On failure it logs the error and returns false.
 */
using System;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using log4net;

namespace QUADETOR.Lib {
    public class DbInitialization {
        public class NullDataStore : IDataStore {
            public UpdateSchemaResult UpdateSchema(bool dontCreateIfFirstTableNotExist, params DevExpress.Xpo.DB.DBTable[] tables) {
                return UpdateSchemaResult.SchemaExists;
            }
            public SelectedData SelectData(params SelectStatement[] selects) {
                return null;
            }
            public ModificationResult ModifyData(params ModificationStatement[] dmlStatements) {
                // Every modification batch gets one ParameterValue holding 0, whatever statements
                // were passed.
                ParameterValue ss = new ParameterValue(0);
                return new ModificationResult(new ParameterValue[] { ss });
            }
            

            public AutoCreateOption AutoCreateOption {
                get { return AutoCreateOption.None; }
            }
        }

        public static readonly log4net.ILog log = LogManager.GetLogger(typeof(DbInitialization));

        public static bool DefaultSessionInit() {
            try {
                XpoDefault.DataLayer = new SimpleDataLayer(new NullDataStore());
                if (XpoDefault.Session != null) {
                    XpoDefault.Session.Dispose();
                }
                XpoDefault.Session = new Session();
                return true;
            } catch (Exception ex) {
                log.Error("Error while initializing the default session", ex);
                return false;
            }
        }
    }
}
