/*
 * Pairs an export plugin with a display label and a file type, and rebuilds an ExportConfig from
 * XML held as bytes, a stream or a string. Each deserializer registers the plugins' setting types
 * as extra known types, so plugin-specific settings inside the config can be read. The string
 * overload copies the text into a memory stream and hands off to the stream overload. SettingPanel
 * is a base control whose setting accessors do nothing until a subclass overrides them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ENVIS.Model;
using System.Xml.Serialization;

namespace ENVIS.Facade
{
    public class ExportFilter
    {
        public IExportPlugin Plugin;
        public string Text, Typ;

        public ExportFilter(IExportPlugin Plugin, string Text, string Typ)
        {
            this.Plugin = Plugin;
            this.Text = Text;
            // Strips one leading asterisk, so "*.csv" is stored as ".csv".
            this.Typ = Typ.StartsWith("*") ? Typ.Remove(0, 1) : Typ;
        }

        public override string ToString()
        {
            return Text;
        }

        public static ExportConfig DeserializeExportConfig(byte[] bytes) {
            // Plugins that report no setting type are dropped.
            var settingTypes=PluginCollection.GetPluginObjects<IExportPlugin>().Select(a => a.GetSettingType()).Where(a=>a!=null).ToArray() ;
            var ser = new XmlSerializer(typeof(ExportConfig), settingTypes.ToArray());//注意這邊需要那些plugin的setting在裡頭，不然會出現reflectionException
            using (var stream = new System.IO.MemoryStream(bytes))
            {
                // Yields null if the root element does not deserialize to an ExportConfig.
                return ser.Deserialize(stream) as ExportConfig;
            }
        }

        /// <summary>
        /// Uses only the given plugins' setting types; reads from the stream's current position and
        /// leaves the stream open.
        /// </summary>
        public static ExportConfig DeserializeExportConfig(List<IExportPlugin> plugins, Stream stream) {
            var settingTypes = new List<Type>();
            Type t;
            foreach (var item in plugins)
            {
                t = item.GetSettingType();
                if (t != null)
                {
                    settingTypes.Add(t);
                }
            }
            var ser = new XmlSerializer(typeof(ExportConfig), settingTypes.ToArray());
            return ser.Deserialize(stream) as ExportConfig;
        }

        public static ExportConfig DeserializeExportConfig(List<IExportPlugin> plugins, string configXML)
        {
            if (configXML != null )
            {
                using (var stream = new System.IO.MemoryStream())
                {
                    using (var writer = new StreamWriter(stream))
                    {
                        writer.Write(configXML);
                        writer.Flush();
                        // Rewinds after writing; otherwise deserialization would start at the end
                        // of the stream.
                        stream.Position = 0;
                        return DeserializeExportConfig(plugins, stream);
                    }
                }
            }
            // A null XML string gives a null config.
            return null;
        }

        /// <summary>
        /// 將<para>path</para>
        /// 的參數寫入<para>dir</para>
        /// <para>fileName</para>
        /// <para>ext</para>
        /// 當<para>path</para>是null或檔名檢測失敗時，參數值會是null。
        /// </summary>
        public static void SplitPath(string path, out string dir, out string fileName, out string ext)
        {
            // Each part is taken independently, e.g. "C:\a\b.txt" gives "C:\a", "b" and ".txt".
            try { dir = Path.GetDirectoryName(path); }
            catch { dir = null; }
            try { fileName = Path.GetFileNameWithoutExtension(path); }
            catch { fileName = null; }
            try { ext = Path.GetExtension(path); }
            catch { ext = null; }
        }
    }

    public class SettingPanel : UserControl
    {
        /// <summary>
        /// The base returns null and SetSetting returns false, signalling no setting support.
        /// </summary>
        public virtual IExportSetting GetSetting()
        {
            return null;
        }

        public virtual bool SetSetting(IExportSetting setting)
        {
            return false;
        }
    }
}
