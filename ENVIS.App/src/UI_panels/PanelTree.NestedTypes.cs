/*
 * Nested helper types for the tree panel. ObjectInfo gathers, for one object, its archive date
 * ranges, record types, overall range and measurement names. WorkItem pairs curves and a plugin
 * with the cultures of the thread that creates it. Three save handlers each serialize a settings
 * object to a string. If the string is not null, a handler either asks in a NewSettingForm dialog
 * for a location and name and adds a new setting there, or writes the string into its node's "ID"
 * column and saves that node.
 */
using DevExpress.XtraWizard;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using ENVIS.Business;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.Types;
using log4net;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Globalization;

namespace ENVIS.App.UI_panels
{
	public partial class PanelTree : DevExpress.XtraEditors.XtraUserControl
	{
		/// <summary>
		/// One logger shared by every PanelTree instance, named after the PanelTree type.
		/// </summary>
		protected static readonly ILog log = LogManager.GetLogger(typeof(PanelTree));

		/// <summary>
		/// Объявление класса для правильного вывода информации о записях в объекте
		/// </summary>
		public class ObjectInfo
		{
			/// <summary>
			/// объект
			/// </summary>
			public SmpObjectDB objekt;
			/// <summary>
			/// архивы объекта
			/// </summary>
			public List<DateRange> ArchiveRange = new List<DateRange>();
			/// <summary>
			/// типы записей объекта
			/// </summary>
			public List<ArchDescriptionDB> types = new List<ArchDescriptionDB>();

			/// <summary>
			/// Диапазон объекта
			/// </summary>
			public DateRange objectRange = new DateRange(DateTime.MaxValue, DateTime.MinValue);

			/// <summary>
			/// Коллекция для записи данных о том, какие типы записи есть в объекте
			/// </summary>
			public List<SmpMeasNameDB> records = new List<SmpMeasNameDB>();

			/// <summary>
			/// Конструктор класса
			/// </summary>
			/// <param name="objekt">Объект</param>
			public ObjectInfo(SmpObjectDB objekt)
			{
				this.objekt = objekt;
			}
		}

		/// <summary>
		/// Carries the job data together with the creator's cultures, so that work run on another
		/// thread can use the same locale.
		/// </summary>
		private class WorkItem
		{
			public CurveData[] Curves;
			public PluginInfo Plugin;

			public CultureInfo cc;//добавлены локали , так как при интенсивной записи во время поиска возникают ошибки, связанные именно с локалью нормировщика.
			public CultureInfo cUIc;
			public WorkItem(CurveData[] Curves, PluginInfo Plugin)
			{
				this.Plugin = Plugin;
				this.Curves = Curves;
				// Both cultures are read in the constructor, so the item must be built on the
				// thread whose locale should apply, before it is handed off.
				cc = Thread.CurrentThread.CurrentCulture;
				cUIc = Thread.CurrentThread.CurrentUICulture;
			}
		}

		/// <summary>
		/// Save handler for report settings, bound to one tree node and the panel that owns it.
		/// </summary>
		private class SChanges
		{
			private TreeListNode node;
			private PanelTree tree;
			public SChanges(TreeListNode node, PanelTree tree)
			{
				this.node = node;
				this.tree = tree;
			}
			/// <summary>
			/// With saveTo true the text becomes a new setting, and nothing is saved if the dialog
			/// is not confirmed with OK; otherwise the bound node is overwritten. A null
			/// serialization result saves nothing.
			/// </summary>
			public void SaveChanges(Form parentForm, SettingReport setting, bool saveTo)
			{
				var t = setting.SaveToString();
				if (t != null)
				{
					if (saveTo)
					{
						using (var nsf = new NewSettingForm())
						{
							if (nsf.ShowDialog(parentForm) == DialogResult.OK)
							{
								tree.AddNewSettingByPath(nsf.DS, nsf.SetName, t);
							}
						}
					}
					else
					{
						// The serialized text must be in "ID" before SaveRepQuantNodeChanges runs,
						// so that the node is saved with the new settings.
						node.SetValue("ID", t);
						tree.SaveRepQuantNodeChanges(node);

					}
				}
			}
		}
		/// <summary>
		/// Same flow as SChanges, for export configurations, using AddNewSettingExportByPath.
		/// </summary>
		private class SChangesExport
		{
			private TreeListNode node;
			private PanelTree tree;
			public SChangesExport(TreeListNode node, PanelTree tree)
			{
				this.node = node;
				this.tree = tree;
			}

			public void SaveChanges(Form parentForm, ExportConfig Config, bool saveTo)
			{
				var t = Config.SerializeToString();
				if (t != null)
				{
					if (saveTo)
					{
						using (var nsf = new NewSettingForm())
						{
							if (nsf.ShowDialog(parentForm) == DialogResult.OK)
							{
								tree.AddNewSettingExportByPath(nsf.DS, nsf.SetName, t);
							}
						}
					}
					else
					{
						node.SetValue("ID", t);
						tree.SaveRepQuantNodeChanges(node);
					}
				}
			}
		}
		/// <summary>
		/// Same flow again, for interval filter settings.
		/// </summary>
		private class SChangesFilter
		{
			private TreeListNode node;
			private PanelTree tree;
			public SChangesFilter(TreeListNode node, PanelTree tree)
			{
				this.node = node;
				this.tree = tree;
			}
			public void SaveChanges(Form parentForm, IntervalSetting Config, bool saveTo)
			{
				// A fresh XmlSerializer for IntervalSetting is built on each call.
				var t = QUADETORConvert.SerializeToString(new XmlSerializer(typeof(IntervalSetting)), Config);
				if (t != null)
				{
					if (saveTo)
					{
						using (var nsf = new NewSettingForm())
						{
							if (nsf.ShowDialog(parentForm) == DialogResult.OK)
							{
								tree.AddNewSettingFilterByPath(nsf.DS, nsf.SetName, t);
							}
						}
					}
					else
					{
						node.SetValue("ID", t);
						tree.SaveRepQuantNodeChanges(node);

					}
				}
			}
		}
	}
}
