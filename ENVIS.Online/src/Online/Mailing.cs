/*
 * Collects timestamped status lines in memory and emails them over SMTP. It also keeps the SMTP
 * settings and the email groups as UTF-16 XML files in the service's config folder. Settings come
 * from Mail.xml, which is written with defaults when it is missing, unless the constructor is
 * given them; in that case the setter copies them and saves. Once more than 50 lines are queued,
 * send joins them into one body, mails it, and on success removes only the lines it sent. Every
 * outgoing message goes through SMTPsend, which builds an SmtpClient from the stored settings.
 * List_Lock guards the queue, the settings object and the file writes, while MailLock keeps sends
 * from overlapping.
 */
using System;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using System.Net.Mail;
using System.Net;
using System.IO;
using System.Xml.Serialization;
using log4net;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using System.Diagnostics;
using System.Collections.Generic;
using Resources;


namespace ENVIS.Online
{
    public class Mailing
    {
        #region Attributes
        /// <summary>
        /// Host service that supplies the config folder name, the log4net log path and directory,
        /// and folder creation for every file operation in this class.
        /// </summary>
        private ServiceMainThread main;
        /// <summary>
        /// Pending report lines, each already prefixed with time and date; guarded by List_Lock and
        /// drained from the front by send(bool).
        /// </summary>
        private List<string> list = new List<string>();
        /// <summary>
        /// Guards the line queue, replacement of mail_inf and the XML writes in Save and
        /// SaveMailGroup.
        /// </summary>
        private object List_Lock = new object();
        /// <summary>
        /// Held while a message is built and sent, so only one send runs at a time; send(bool)
        /// takes it and then calls send(string, bool, bool), which takes it again on the same
        /// thread, and C# locks allow that.
        /// </summary>
        private object MailLock = new object();
        /// <summary>
        /// Millisecond multipliers for Thread.Sleep: 60 * minutes is 3,600,000 ms, one hour.
        /// </summary>
        public const int seconds = 1000;
        public const int minutes = 60000;
        public bool send_mails;
        private DateTime lastsnd;
        /// <summary>
        /// Current SMTP settings; Load replaces the whole object, while the Mail_set setter copies
        /// fields into it.
        /// </summary>
        private MailStruct mail_inf;

        // The initialization vector for the encryption algorithm

        private byte[] IV = System.Text.Encoding.ASCII.GetBytes("IV_PLACEHOLDER__");
        // This is the key we want to use
        private byte[] key = System.Text.Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_KEY_PLACEHOLDER_");
        /// <summary>
        /// Configured email groups, written to MailG.xml; SetMailGroup swaps in a new list rather
        /// than editing this one.
        /// </summary>
        public List<EmailGroupS> MailGroups = new List<EmailGroupS>();
        #endregion Attributes

        #region Properties

        #region Property Logger

        public static readonly ILog ServiceLog = LogManager.GetLogger(typeof(Mailing));

        #endregion

        #region Properties

        /// <summary>
        /// Reads enabled straight from mail_inf.
        /// </summary>
        public bool isEnabled
        {
            get
            {
                return mail_inf.enabled;
            }
        }

        /// <summary>
        /// The getter creates an empty MailStruct on first use so callers get an object back; the
        /// setter copies the fields into the existing object under List_Lock and then writes
        /// Mail.xml.
        /// </summary>
        public MailStruct Mail_set
        {
            get
            {
                if (mail_inf == null)
                {
                    mail_inf = new MailStruct();
                }
                return mail_inf;
            }
            set
            {
                lock (List_Lock)
                {
                    if (value != null)
                    {
                        if (mail_inf == null)
                        {
                            mail_inf = new MailStruct();
                        }
                        mail_inf.attachment = value.attachment;
                        // A null cryppass leaves the stored password in place. LastSend is never
                        // copied, so a settings update keeps the recorded last-send time.
                        if (value.cryppass != null)
                        {
                            mail_inf.cryppass = value.cryppass;
                        }
                        mail_inf.enabled = value.enabled;
                        mail_inf.login = value.login;
                        mail_inf.receiver = value.receiver;
                        mail_inf.sender = value.sender;
                        mail_inf.smtp_IP = value.smtp_IP;
                        mail_inf.SendTime = value.SendTime;
                        mail_inf.smtp_Port = value.smtp_Port;
                        mail_inf.ssl = value.ssl;
                    }
                    else
                    {
                        // Passing null clears the settings, and the Save below then writes that
                        // null to Mail.xml.
                        mail_inf = null;
                    }
                }

                // Runs outside List_Lock here; Save takes the lock itself.
                Save();


            }


        }


        #region Constructors

        /// <summary>
        /// With no setting, both XML files are loaded. With a setting, it is applied and saved, and
        /// MailGroups stays the empty list it was initialised with.
        /// </summary>
        public Mailing(ServiceMainThread mainT, MailStruct setting)
        {
            main = mainT;
            if (setting == null)
            {
                Load();
                LoadMailGroup();
            }
            else
            {
                this.Mail_set = setting;
            }
        }

        #endregion Constructors

        #endregion Properties

        /// <summary>
        /// Returns the stored group that Equals the argument, or null when none matches.
        /// </summary>
        public EmailGroupS GetMailGroup(EmailGroupS mailgroup)
        {
            lock (MailGroups)
            {
                foreach (EmailGroupS mg in MailGroups)
                {
                    if (mg.Equals(mailgroup))
                    {
                        return mg;
                    }
                }
                return null;
            }
          
        }
        /// <summary>
        /// Returns the stored list itself, so changes a caller makes show up in this object.
        /// </summary>
        public List<EmailGroupS> GetMailGroups()
        {
            return MailGroups;
        }
        /// <summary>
        /// Replaces all groups with the message's ListEmailGroups and writes MailG.xml; a null
        /// message or a null bd leaves the groups as they are.
        /// </summary>
        public void SetMailGroup(Msg Mes)
        {
            if (Mes == null)
            {
                return;
            }
            if (Mes.bd == null)
            {
                return;
            }
            lock(MailGroups)
            {
                MailGroups = Mes.bd.ListEmailGroups;
            }
           
            SaveMailGroup();
        }
        #region Methods

        #region File creation

        private void Set()
        {
            Save();
        }

        /// <summary>
        /// Copies the file into a Zip_Temp folder beside it and zips that copy into a single-entry
        /// archive named copy + ".zip". Example: C:\logs\svc.log becomes C:\logs\Zip_Temp\svc.log
        /// and C:\logs\Zip_Temp\svc.log.zip, and the .zip path is returned. Any failure returns "".
        /// </summary>
        public string Zip(string file)
        {
            string retValue = "";
            try
            {
                string fileName = Path.GetDirectoryName(file);
                string FilenameAlone = Path.GetFileName(file);
                string fileCopy = "";
                // A bare file name has an empty directory part, so no copy path is built and the
                // method returns "" below.
                if (fileName != "" && FilenameAlone != "")
                {
                    fileCopy = string.Format("{0}\\Zip_Temp\\{1}", fileName, FilenameAlone);
                }

                if (fileCopy != "")
                {

                    if (!Directory.Exists(string.Format("{0}\\Zip_Temp", fileName)))
                    {
                        Directory.CreateDirectory(string.Format("{0}\\Zip_Temp", fileName));
                    }
                    // A stale copy is deleted and errors are swallowed; if it still exists
                    // afterwards, the check below returns "" instead of copying over it.
                    if (File.Exists(fileCopy))
                    {
                        try
                        {
                            File.Delete(fileCopy);
                        }
                        catch
                        {

                        }
                    }
                    if (!File.Exists(fileCopy))
                    {
                        File.Copy(file, fileCopy);
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }

                retValue = fileCopy + ".zip";
                // An old archive that cannot be deleted aborts with "", because FileMode.Create
                // would need to replace it.
                if (File.Exists(retValue))
                {
                    try
                    {
                        File.Delete(retValue);
                    }
                    catch
                    {
                        return "";
                    }
                }
                using (FileStream fs = new FileStream(fileCopy, FileMode.Open, FileAccess.Read))
                {
                    using (FileStream zipFile = new FileStream(retValue, FileMode.Create, FileAccess.Write))
                    {
                        using (ZipOutputStream zip = new ZipOutputStream(zipFile))
                        {
                            byte[] buffer = new byte[4096];
                            ZipEntry entry = new ZipEntry(Path.GetFileName(fileCopy));
                            zip.PutNextEntry(entry);

                            int size;
                            // The loop ends when Read returns 0; that last pass writes zero bytes,
                            // which adds nothing to the entry.
                            do
                            {
                                size = fs.Read(buffer, 0, buffer.Length);
                                zip.Write(buffer, 0, size);
                            } while (size > 0);

                            zip.Close();
                            zipFile.Close();
                            fs.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error, including a failed copy or read, is logged and turned into an empty
                // result.
                ServiceLog.Error(ex);
                retValue = "";
            }

            return retValue;
        }

        #endregion File creation

        /// <summary>
        /// If Mail.xml is missing, Create first writes defaults, then the file is deserialized into
        /// mail_inf. If parsing fails, the error is logged and defaults are written again, but
        /// mail_inf keeps whatever it held before, which is null on a first load.
        /// </summary>
        private void Load()
        {
            TextReader textReader = null;
            if (!File.Exists(String.Format("{0}Mail.xml", main.ConfigsFolderName)))
            {
                Create();
            }
            if (File.Exists(String.Format("{0}Mail.xml", main.ConfigsFolderName)))
            {
                try
                {
                    XmlSerializer xml_serializer = new XmlSerializer(typeof(MailStruct));
                    using (textReader = new StreamReader(String.Format("{0}Mail.xml", main.ConfigsFolderName), System.Text.Encoding.Unicode))
                    {
                        lock (List_Lock)
                        {
                            mail_inf = (MailStruct)xml_serializer.Deserialize(textReader);
                        }
                        textReader.Close();
                    }
                }
                catch (Exception ex)
                {
                    ServiceLog.Error("Failed to load Mail_notify config file", ex);
                    if (textReader != null)
                    {
                        textReader.Close();
                    }
                    Create();
                }
            }

        }
        /// <summary>
        /// Same pattern for MailG.xml; a missing file is first written from the current, usually
        /// empty, MailGroups list.
        /// </summary>
        private void LoadMailGroup()
        {
            TextReader textReader = null;
            if (!File.Exists(String.Format("{0}MailG.xml", main.ConfigsFolderName)))
            {
                SaveMailGroup();
            }
            if (File.Exists(String.Format("{0}MailG.xml", main.ConfigsFolderName)))
            {
                try
                {
                    XmlSerializer xml_serializer = new XmlSerializer(typeof(List<EmailGroupS>));
                    using (textReader = new StreamReader(String.Format("{0}MailG.xml", main.ConfigsFolderName), System.Text.Encoding.Unicode))
                    {
                        lock (List_Lock)
                        {
                            MailGroups = (List<EmailGroupS>)xml_serializer.Deserialize(textReader);
                        }
                        textReader.Close();
                    }
                }
                catch (Exception ex)
                {
                    ServiceLog.Error("Failed to load EmailGroupS config file", ex);
                    if (textReader != null)
                    {
                        textReader.Close();
                    }
                    SaveMailGroup();
                }
            }

        }
        /// <summary>
        /// Overwrites Mail.xml with mail_inf as UTF-16 XML; IO errors are logged as Error, anything
        /// else as Fatal, and nothing is rethrown.
        /// </summary>
        public void Save()
        {
            XmlSerializer xmlserial = new XmlSerializer(typeof(MailStruct));
            lock (List_Lock)
            {
                try
                {
                    main.CheckAndCreateFolder(main.ConfigsFolderName);
                    using (TextWriter FS = new StreamWriter(String.Format("{0}Mail.xml", main.ConfigsFolderName), false, System.Text.Encoding.Unicode))
                    {
                        xmlserial.Serialize(FS, mail_inf);
                        FS.Flush();
                        FS.Close();
                    }

                }
                catch (IOException ex)
                {
                    ServiceLog.Error("Error while saving mailing info" + ex);
                }
                catch (Exception ex)
                {
                    ServiceLog.Fatal("Unsuported exception", ex);
                }
            }

        }
        /// <summary>
        /// Overwrites MailG.xml with MailGroups, using the same error handling as Save.
        /// </summary>
        public void SaveMailGroup()
        {
            XmlSerializer xmlserial = new XmlSerializer(typeof(List<EmailGroupS>));
            lock (List_Lock)
            {
                try
                {
                    main.CheckAndCreateFolder(main.ConfigsFolderName);
                    using (TextWriter FS = new StreamWriter(String.Format("{0}MailG.xml", main.ConfigsFolderName), false, System.Text.Encoding.Unicode))
                    {
                        xmlserial.Serialize(FS, MailGroups);
                        FS.Flush();
                        FS.Close();
                    }

                }
                catch (IOException ex)
                {
                    ServiceLog.Error("Error while saving MailG info" + ex);
                }
                catch (Exception ex)
                {
                    ServiceLog.Fatal("Unsuported exception", ex);
                }
            }

        }

        /// <summary>
        /// Writes default settings straight to Mail.xml without touching mail_inf: disabled, no
        /// receivers, empty SMTP host and the log path as attachment. With an empty host, send
        /// refuses to mail until real settings arrive.
        /// </summary>
        private void Create()
        {
            XmlSerializer xmlserial = new XmlSerializer(typeof(MailStruct));
            MailStruct help = new MailStruct
            {
                login = "",
                PasswordD = "",
                receiver = new List<string>(),
                sender = "noreply@mailer.example",
                smtp_IP = "",
                attachment = main.GetLog4NetLogPath(),
                LastSend = new DateTime(),
                enabled = false
            };
            try
            {
                main.CheckAndCreateFolder(main.ConfigsFolderName);
                using (TextWriter FS = new StreamWriter(String.Format("{0}Mail.xml", main.ConfigsFolderName), false, System.Text.Encoding.Unicode))
                {
                    xmlserial.Serialize(FS, help);
                    FS.Flush();
                    FS.Close();
                }
            }
            catch (IOException ex)
            {
                ServiceLog.Error("Error while creating file Mail.xml" + ex);
            }
            catch (Exception ex)
            {
                ServiceLog.Fatal("Unsuported exception", ex);
            }
        }

        #endregion Methods

        #region store mails and send them

        /// <summary>
        /// Queues "time  date______text". The check is strictly greater than 50, so the 51st line
        /// sends the whole queue; if that send fails, the lines stay and every later Store tries
        /// again.
        /// </summary>
        public void Store(string str)
        {
            string tmp = String.Format("{0}  {1}______{2}",
                DateTime.Now.ToLongTimeString(),
                DateTime.Now.ToShortDateString(),
                str);
            lock (List_Lock)
            {
                list.Add(tmp);
            }


            if (list.Count > 50)
            {
                send(false);
            }
        }

        /// <summary>
        /// Same as Store(string), but only the exception's Message is queued, without type or stack
        /// trace.
        /// </summary>
        public void Store(Exception ex)
        {
            string tmp = String.Format("{0}  {1}______{2}",
                DateTime.Now.ToLongTimeString(),
                DateTime.Now.ToShortDateString(),
                ex.Message);
            lock (List_Lock)
            {
                list.Add(tmp);
            }


            if (list.Count > 50)
            {
                send(false);
            }


            if (list.Count > 50)
            {
                send(false);
            }
        }

        /// <summary>
        /// Endless loop that sleeps one hour and then mails whatever is queued.
        /// </summary>
        private void timelimit()
        {

            while (true)
            {

                Thread.Sleep(60 * minutes);

                if (list.Count > 0)
                {
                    send(false);
                }
            }
        }

        /// <summary>
        /// Takes a snapshot of the line count and the body under List_Lock, with a blank line
        /// between entries. On success it removes exactly that many lines from the front. Example:
        /// 51 lines are sent and 2 arrive during SMTP; RemoveRange(0, 51) leaves those 2 queued.
        /// </summary>
        private void send(bool attachment)
        {
            lock (MailLock)
            {
                string s = "";
                int count;
                lock (List_Lock)
                {
                    count = list.Count;
                    foreach (string str in list)
                    {
                        s += str + "\r\n\r\n";
                    }
                }
                bool send_done = send(s, attachment, false);

                if (send_done == true)
                {
                    lock (List_Lock)
                    {
                        list.RemoveRange(0, count);
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 when no settings are loaded.
        /// </summary>
        public int GetSendTime()
        {
            lock (MailLock)
            {
                if (mail_inf != null)
                {
                    return mail_inf.SendTime;
                }
                return 0;
            }
        }
        /// <summary>
        /// Returns the current local time when no settings are loaded.
        /// </summary>
        public DateTime GetLastSendTime()
        {
            lock (MailLock)
            {
                if (mail_inf != null)
                {
                    return mail_inf.LastSend;
                }
                return DateTime.Now;
            }

        }

        /// <summary>
        /// True when more than the given number of hours have passed since LastSend; both sides are
        /// UTC because send stores LastSend with ToUniversalTime. Example: LastSend 10:00 UTC, now
        /// 13:30 UTC, hours = 3 gives 3.5 &gt; 3, so true.
        /// </summary>
        public bool GetLastSend(int hours)
        {

            TimeSpan span = DateTime.Now.ToUniversalTime() - mail_inf.LastSend;

            try
            {
                if (span.TotalHours > hours)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }


        }

        /// <summary>
        /// Finds the latest local moment at the given hour of day (today if that hour has already
        /// passed, otherwise yesterday), converts it to UTC and returns true when LastSend is
        /// earlier. Example with hours = 3: at 05:00 on the 18th the moment is 03:00 on the 18th,
        /// so a LastSend from the 17th gives true.
        /// </summary>
        public bool WasOffAtLastSend(int hours)
        {

            try
            {
                DateTime moment;

                // The comparison is strict, so at exactly 03:00:00 the previous day's moment is
                // used.
                if (DateTime.Now.TimeOfDay.TotalHours > hours)
                {
                    moment = DateTime.Now.Date;
                }
                else
                {                                            //before 3am
                    moment = DateTime.Now.Date.AddDays(-1);
                }//moment ==18.08 0:00
                moment += new TimeSpan(hours, 0, 0);//mom= 18.08 3:00

                double sec = (mail_inf.LastSend - moment.ToUniversalTime()).TotalMilliseconds;
                if (sec < 0)   //Lastsend was at 3am
                {
                    return true;       //but we should send 3am,mail was not sent
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        #endregion store mails and send them

        #region sending mails

        /// <summary>
        /// Mails one body to the configured receivers only when the sender and SMTP host are longer
        /// than one character and at least one receiver exists; otherwise it returns false without
        /// trying. On success it stores LastSend in UTC, saves and removes Zip_Temp. On any
        /// exception it logs, cleans up and returns false.
        /// </summary>
        private bool send(string body, bool attachment, bool HTML)
        {
            if (mail_inf.sender.Length > 1
                && mail_inf.receiver.Count > 0
                && mail_inf.smtp_IP.Length > 1)
            {
                string subject = "ENVIS.Online " + GlobalTR.StateReport;
                Attachment attach = null;
                try
                {
                    lock (MailLock)
                    {
                        string addr = "1@2.3";

                        // The MailMessage constructor needs a recipient, so one is passed and To
                        // is cleared right after; only the configured receivers get the mail.
                        using (MailMessage msg = new MailMessage(mail_inf.sender, addr, subject, body))
                        {
                            msg.To.Clear();
                            foreach (var str in mail_inf.receiver)
                            {
                                msg.To.Add(str);
                            }
                            if (HTML)
                            {
                                msg.IsBodyHtml = true;
                            }


                            //adding attachment
                            if (attachment)
                            {
                                // Yields the zipped copy of the log, the raw log if zipping
                                // failed, or null if there is no log file.
                                attach = CreateAttachment();
                            }
                            if (attach != null)
                            {
                                msg.Attachments.Add(attach);
                            }
                            if (msg == null)
                                return false;


                            SMTPsend(msg);
                            // The attachment is disposed before deleteZipFiles, so the zip file is
                            // no longer held open when its folder is deleted.
                            if (attach != null)
                            {
                                attach.Dispose();
                            }
                        }
                        lock (List_Lock)
                        {
                            mail_inf.LastSend = DateTime.Now.ToUniversalTime();
                        }
                        Save();
                        deleteZipFiles();
                    }
                }
                catch (Exception ex)
                {
                    ServiceLog.Error(ex.Message);
                    ServiceLog.Error(ex);

                    if (attach != null)
                    {
                        attach.Dispose();
                    }
                    deleteZipFiles();
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Recursively deletes the Zip_Temp folder under the log directory, which is the folder Zip
        /// creates when the log file lives there; errors are only logged.
        /// </summary>
        private void deleteZipFiles()
        {
            try
            {
                string dirName = main.GetLog4NetLogDir();
                string dir = string.Format("{0}\\Zip_Temp", dirName);
                if (Directory.Exists(dir))
                {
                    Directory.Delete(dir, true);
                }
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
        }



        /// <summary>
        /// Returns null when no log file could be found or prepared, so send goes out without an
        /// attachment.
        /// </summary>
        public Attachment CreateAttachment()
        {
            string fileName = CreateLogAttachement();
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            return new Attachment(fileName);

        }

        /// <summary>
        /// Returns the zip path when zipping works and the raw log path when it does not. It
        /// returns "" when the log file does not exist or an error occurs, and null when no log
        /// path is configured.
        /// </summary>
        public string CreateLogAttachement()
        {
            try
            {
                string fileName = main.GetLog4NetLogPath();
                if (string.IsNullOrEmpty(fileName))
                {
                    fileName = main.GetLog4NetLogPath();
                }
                if (string.IsNullOrEmpty(fileName))
                {
                    return null;
                }
                if (File.Exists(fileName))
                {
                    try
                    {
                        string zipFile = Zip(fileName);
                        if (!string.IsNullOrEmpty(zipFile) && File.Exists(zipFile))
                        {
                            return zipFile;
                        }
                        return fileName;
                    }
                    catch (Exception ex)
                    {
                        ServiceLog.Error(ex);
                        return fileName;
                    }
                }

                return "";
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
            return "";
        }

        /// <summary>
        /// Sends only this one text at once, not the queued lines. With Store set, the text is also
        /// queued and so is mailed again in the next batch. The result is send's success flag.
        /// </summary>
        public bool ForceStoreAndSend(string text, bool attachment, bool Store, bool HTML)
        {
            string tmp = String.Format("{0}  {1}     {2}   ",
            DateTime.Now.ToLongTimeString(),
            DateTime.Now.ToShortDateString(),
            text);
            if (Store)
            {
                lock (List_Lock)
                {
                    list.Add(tmp);
                }
            }

            return send(tmp, attachment, HTML);
        }

        /// <summary>
        /// Same as the four-argument overload, but without attachment or HTML, and the send result
        /// is discarded.
        /// </summary>
        public void ForceStoreAndSend(string text, bool Store)
        {
            string tmp = String.Format("{0}  {1}     {2}   ",
                DateTime.Now.ToLongTimeString(),
                DateTime.Now.ToShortDateString(),
                text);
            if (Store)
            {
                lock (List_Lock)
                {
                    list.Add(tmp);
                }
            }

            send(tmp, false, false);
        }


        /// <summary>
        /// Sends an HTML message with the caller's subject to the given receivers. Attachments that
        /// exist are added, missing paths are skipped silently, and ones that fail to open are
        /// logged. Unlike send, it leaves LastSend unchanged. On failure excmsg gets the exception
        /// message.
        /// </summary>
        public bool SendMail(List<string> receivers, List<string> attachements, string body, string subject, ref string excmsg)
        {
            if (receivers == null)
            {
                excmsg = "No email receivers set.";
                return false;
            }
            if (receivers.Count == 0)
            {
                excmsg = "No email receivers set.";
                return false;
            }
            if (this.mail_inf != null
                && mail_inf.sender != null
                && mail_inf.sender.Length > 1
                && receivers != null
                && receivers.Count > 0
                && mail_inf.smtp_IP != null
                && mail_inf.smtp_IP.Length > 1)
            {



                try
                {
                    lock (MailLock)
                    {
                        string addr = "1@2.3";

                       
                        using (MailMessage msg = new MailMessage(new MailAddress(mail_inf.sender), new MailAddress(addr)) { Subject = subject, Body = body })
                        {
                            msg.To.Clear();
                            foreach (var str in receivers)
                            {
                                // MailAddress throws FormatException for a malformed address; the
                                // outer catch turns that into excmsg and a false result.
                                msg.To.Add(new MailAddress(str));
                            }
                            msg.IsBodyHtml = true;

                            if (attachements != null && attachements.Count > 0)
                            {
                                foreach (var attchName in attachements)
                                {
                                    try
                                    {
                                        if (File.Exists(attchName))
                                        {

                                                msg.Attachments.Add(new  Attachment(attchName));
                                            
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        ServiceLog.Error("Failed to add attachment: " + attchName, ex);
                                    }
                                }
                            }


                            if (msg == null)
                                return false;


                            SMTPsend(msg);
                        }
                        // Runs after the using block has disposed the message and its attachments.
                        deleteZipFiles();
                    }
                }
                catch (Exception ex)
                {
                    deleteZipFiles();

                    ServiceLog.Error(ex.Message);
                    ServiceLog.Error(ex);
                    excmsg = ex.Message;
                    return false;
                }
                return true;
            }
            // Reached when the settings are missing or have no sender or host; the excmsg text
            // comes from the localized resources.
            excmsg = GlobalTR.MailingIsNotConfiguredProperlyCheckYourSetting;
            return false;
        }

        /// <summary>
        /// For each requested group that matches a stored group by Equals, the addresses of the
        /// passed-in group object are added, and duplicates are kept. Example: two matching groups
        /// that both hold one address put it twice in To.
        /// </summary>
        public bool SendMail(List<EmailGroupS> mailgroups, List<string> attachements, string body, string subject, ref string excmsg)
        {
            List<string> Mails = null;
            if (mailgroups == null || ( mailgroups.Count <= 0))
            {
                excmsg = "No email receivers set.";
                return false;
            }
            foreach (var mg in mailgroups)
            {
                if (GetMailGroup(mg) != null)
                {
                    if (Mails == null)
                    {
                        Mails = new List<string>();
                    }
                    Mails.AddRange(mg.MailListString);
                }
            }
            // Null means no requested group matched a stored one; an empty list means groups
            // matched but held no addresses.
            if (Mails == null)
            {
                excmsg = "Email group don't exist.";
                return false;
            }
            if (Mails.Count == 0)
            {
                excmsg = "No email receivers set.";
                return false;
            }
            return SendMail(Mails, attachements, body, subject, ref excmsg);
        }

        /// <summary>
        /// Builds an SmtpClient from mail_inf and sends synchronously; SmtpClient.Send throws on
        /// failure and every caller catches it. A port of 0 is changed to 25 in the settings
        /// themselves, so the next Save writes 25.
        /// </summary>
        private void SMTPsend(MailMessage msg)
        {
            if (mail_inf.smtp_Port == 0)
            {
                mail_inf.smtp_Port = 25;
            }
            SmtpClient smtpClient = new SmtpClient();
            smtpClient.Host = mail_inf.smtp_IP; // smtp server IP adress
            smtpClient.Port = mail_inf.smtp_Port;
            smtpClient.EnableSsl = mail_inf.ssl;
            smtpClient.UseDefaultCredentials = false;

            // Credentials are set only when the login is longer than one character and an
            // encrypted password is stored; they use PasswordD.
            if (mail_inf.login.Length > 1 && mail_inf.cryppass != null)
            {
                smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                smtpClient.UseDefaultCredentials = false;
                smtpClient.Credentials = new NetworkCredential(mail_inf.login, mail_inf.PasswordD);
            }
            // Logs the connection details, and whether the password is empty, but never the
            // password.
            if (ServiceLog.IsDebugEnabled)
            {
                ServiceLog.Debug(
                                    string.Format("\r\nSending mail: {0}\r\nHost: {1}:{2}{0}\r\nSSL: {3}{0}\r\nDefault Credentials: {4}{0}\r\nDelivery method: {5}{0}\r\nLogin: {6}{0}\r\nPasswordEmpty: {7}{0}\r\nTimeout: {8}",
                                    Environment.NewLine
                                    , smtpClient.Host
                                    , smtpClient.Port
                                    , smtpClient.EnableSsl
                                    , smtpClient.UseDefaultCredentials
                                    , smtpClient.DeliveryMethod
                                    , mail_inf.login
                                    , string.IsNullOrEmpty(mail_inf.cryppass)
                                    , smtpClient.Timeout
                                    ));
            }
            string receivers = "";
            // The receiver string is built for the debug entry below.
            foreach (var to in msg.To)
            {
                receivers += to + ", ";
            }
            if (ServiceLog.IsDebugEnabled)
            {
                ServiceLog.Debug(
                                    string.Format("\r\nMessage: {0}\r\nFrom: {1}{0}\r\nTo: {2}{0}\r\nAttachements: {3}{0}\r\nIsHtml: {4}\r\n"
                                    , Environment.NewLine
                                    , msg.From
                                    , receivers
                                    , msg.Attachments == null ? 0 : msg.Attachments.Count
                                    , msg.IsBodyHtml
                                    ));
            }
            smtpClient.Send(msg);
        }



        /// <summary>
        /// Sends body with the subject "Alarm" from the configured sender to the given addresses.
        /// Errors are logged and never reported to the caller.
        /// </summary>
        public void OLD_SendAlarms(List<string> addrs, string body)
        {
            if (addrs == null || addrs.Count == 0)
            {
                return;
            }
            if (mail_inf.sender.Length > 1
                && mail_inf.smtp_IP.Length > 1)
            {
                string subject = "Alarm";
                try
                {
                    lock (MailLock)
                    {
                        string addr = "1@2.3";

                        using (MailMessage msg = new MailMessage(mail_inf.sender, addr, subject, body))
                        {
                            msg.To.Clear();
                            foreach (var str in addrs)
                            {
                                msg.To.Add(str);
                            }
                            if (msg == null)
                                return;


                            SMTPsend(msg);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ServiceLog.Error(ex.Message);
                    ServiceLog.Error(ex);
                }
            }
        }

        /// <summary>
        /// Sends body with an empty subject and a fixed From address, not the configured sender;
        /// errors are only logged.
        /// </summary>
        public void OLD_SendSMSAlarms(List<string> addrs, string body, string subject)
        {
            if (addrs == null || addrs.Count == 0)
            {
                return;
            }
            if (mail_inf.sender.Length > 1
                && mail_inf.smtp_IP.Length > 1)
            {
                string sub = "";
                try
                {
                    lock (MailLock)
                    {
                        string addr = "1@2.3";

                        using (MailMessage msg = new MailMessage("Al@rm.s", addr, sub, body))
                        {
                            msg.To.Clear();
                            foreach (var str in addrs)
                            {
                                msg.To.Add(str);
                            }
                            if (msg == null)
                                return;


                            SMTPsend(msg);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ServiceLog.Error(ex.Message);
                    ServiceLog.Error(ex);
                }
            }
        }
        #endregion sending mails




        #endregion Properties
    }
}
