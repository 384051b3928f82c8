/*
 * Keeps the MQTT client settings in an XML file in the service's config folder and runs a
 * standalone MQTT client from them. The constructor loads the file into a cached settings object.
 * Assigning new settings through the property saves them to the file and reloads the client, which
 * stops it and starts it again only when the settings are enabled. Start copies the cached
 * settings into a parameter object, choosing database output when a database section is present
 * and a folder otherwise. Assignment and saving share one lock object.
 */
using log4net;
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace ENVIS.Online
{
    public class MQTT
    {

        public static readonly ILog log = LogManager.GetLogger(typeof(MQTT));


        private ServiceMainThread main;

        private QUADETOR.Remoting.Structures.MQTTSetting _MQTTSetting;
        private string filename = "MQTT.xml";
        /// <summary>
        /// Serializes settings assignment and file writes against each other.
        /// </summary>
        private readonly Object Lock = new object();
        /// <summary>
        /// Only loads the settings; the client is not started here.
        /// </summary>
        public MQTT(ServiceMainThread mainT)
        {
            main = mainT;
            Load();
        }

        /// <summary>
        /// Returns the deserialized settings, or null when the file is missing, cannot be read or
        /// parsed, or yields null. Each failure is logged instead of thrown. The path is the folder
        /// name and file name joined directly, with no separator added between them.
        /// </summary>
        public QUADETOR.Remoting.Structures.MQTTSetting LoadStructure()
        {

            try
            {
                XmlSerializer Deserializer = new XmlSerializer(typeof(QUADETOR.Remoting.Structures.MQTTSetting));
                TextReader Reader;

                QUADETOR.Remoting.Structures.MQTTSetting Structure = null;

                if (!File.Exists(String.Format("{0}{1}", main.ConfigsFolderName, filename)))
                {
                    return null;
                }

                // Reads as UTF-16, the same encoding that Save writes with.
                using (Reader = new StreamReader(String.Format("{0}{1}", main.ConfigsFolderName, filename), Encoding.Unicode))
                {
                    Structure = (QUADETOR.Remoting.Structures.MQTTSetting)Deserializer.Deserialize(Reader);
                }
                if (Structure != null)
                {
                    return Structure;
                }
            }
            catch (InvalidOperationException e)
            {
                log.Error("Wrong format of MQTT.xml", e);
            }
            catch (IOException ex)
            {
                log.Error("MQTT.xml read error", ex);
            }
            catch (Exception e)
            {
                log.Fatal("Unsuported exception", e);
            }
            return null;
        }


        /// <summary>
        /// The getter never returns null: when nothing is cached, it creates and caches a default
        /// settings object.
        /// </summary>
        public QUADETOR.Remoting.Structures.MQTTSetting MQTTSettting
        {
            get
            {
                if (_MQTTSetting == null)
                {
                    _MQTTSetting = new QUADETOR.Remoting.Structures.MQTTSetting();
                }
                return _MQTTSetting;
            }
            set
            {
                lock (Lock)
                {
                    if (value != null)
                    {
                        // With no settings loaded yet, a non-null value is stored, then saved and
                        // the client restarted to match it.
                        // Skips saving and restarting when the new settings equal the current
                        // ones, so re-sending unchanged settings leaves the running client alone.
                        if (_MQTTSetting != null && _MQTTSetting.Equals(value))
                        {
                            return;
                        }
                        _MQTTSetting = value;
                    }
                    else
                    {
                        this._MQTTSetting = null;
                    }
                }

                // Runs outside the lock. Save reads through the getter, so assigning null writes a
                // freshly created default object and leaves it cached for Reload to see.
                this.Save();
                this.Reload();
            }
        }
        public void Save()
        {
            XmlSerializer Serializer = new XmlSerializer(typeof(QUADETOR.Remoting.Structures.MQTTSetting)); ;
            lock (this.Lock)
            {
                try
                {

                    main.CheckAndCreateFolder(main.ConfigsFolderName);
                    using (StreamWriter WriteStructure = new StreamWriter(String.Format("{0}{1}", main.ConfigsFolderName, filename), false, System.Text.Encoding.Unicode))
                    {
                        Serializer.Serialize(WriteStructure, MQTTSettting);
                        WriteStructure.Flush();
                        WriteStructure.Close();
                    }
                }
                catch (IOException e)
                {
                    log.Error("Error while saving MQTT setting " + e);
                }
                catch (Exception e)
                {
                    MQTT.log.Fatal("Unsuported exception", e);
                }
            }

        }
        /// <summary>
        /// When the file exists, its result replaces the cache even if a read error made it null. A
        /// missing file leaves the cache untouched.
        /// </summary>
        public void Load()
        {
            try
            {
                if (File.Exists(String.Format("{0}{1}", main.ConfigsFolderName, filename)))
                {
                    _MQTTSetting = this.LoadStructure();

                }
            }
            catch (InvalidOperationException e)
            {
                log.Error("Wrong format of MQTT.xml",e);
            }
            catch (IOException ex)
            {
                log.Error("MQTT.xml read error",ex);
            }
            catch (Exception e)
            {
                MQTT.log.Fatal("Unsuported exception", e);
            }
        }

        public void Start()
        {
            
             // Starts true so that disabled settings finish without logging a failure. Only the
             // library's Start result can make it false.
             var success = true;
           
            if (this._MQTTSetting != null)
            {
               
                if (this._MQTTSetting.MQTTEnabled)
                {
                    QUADETOR.Lib.MQTTparams g = new QUADETOR.Lib.MQTTparams();
                    g.ClientID = this._MQTTSetting.ClientID;
                    g.guidList = this._MQTTSetting.GUIDList;
                    g.SaveConfigs = ENVIS.Business.ServiceBll.UniversalArchiveDownloader.SaveConfigs;

                    g.Client_user = this._MQTTSetting.Client_user;
                    g.Client_pass = this._MQTTSetting.Client_pass;
                    g.Broker = this._MQTTSetting.Broker;
                    g.BrokerPort = this._MQTTSetting.BrokerPort;
                    // A database section selects database output. Without one, output goes to the
                    // configured folder instead.
                    if (this._MQTTSetting.ToDB != null)
                    {
                        g.ToDB = true;
                        g.DBdatabaseName = this._MQTTSetting.ToDB.DBName;
                        g.DBpassword = this._MQTTSetting.ToDB.PasswordD;
                        g.DBuserId = this._MQTTSetting.ToDB.UserID;
                        g.DBserverName = this._MQTTSetting.ToDB.SQLServerName;
                    }
                    else
                    {
                        g.ToDB = false;
                        g.FileDestination = this._MQTTSetting.outputfolder;
                    }

                    success = QUADETOR.Lib.StandaloneMQTT.Start(g);
                }
               
                if (!success)
                {
                    log.Error("MQTT failed to start");
                }
            }
        }

        /// <summary>
        /// The client is always stopped first. It is started again only when settings exist and are
        /// enabled.
        /// </summary>
        public void Reload()
        {
            if (this._MQTTSetting == null || !this._MQTTSetting.MQTTEnabled)
            {
                this.End();
                return;
            }
            this.End();
            this.Start();
        }
        public void End()
        {
            QUADETOR.Lib.StandaloneMQTT.Stop();
            
        }
    }
}
