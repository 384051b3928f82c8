using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ENVIS.Model
{
	/// <summary>
	/// A tree of named settings (quantity sets, report and export settings, filters, arcloops):
	/// each node has a name and a data text (e.g. quantity names separated by '\n'). A tree is kept
	/// as XML whose root element names its kind (QUANT, REPORT, EXPORT, COMM, FILTER, ARCLOOP...).
	/// </summary>
	public class SettingTreeNode
	{
		public string Name;
		public string Data;
		public SettingTreeNode Parent;
		public List<SettingTreeNode> Nodes = new List<SettingTreeNode>();
		public object Tag;

		public SettingTreeNode() { }

		/// <summary>A node added as the last child of parent (when given).</summary>
		public SettingTreeNode(string name, string data, SettingTreeNode parent)
		{
			Name = name;
			Data = data;
			if (parent != null)
			{
				Parent = parent;
				parent.Nodes.Add(this);
			}
		}

		/// <summary>The node reached by the names from this node's children down; null when a name is missing.</summary>
		public SettingTreeNode FindByPath(string[] path)
		{
			SettingTreeNode n = this;
			foreach (string name in path)
			{
				if (string.IsNullOrEmpty(name))
					continue;
				n = n.Nodes.Find(a => a.Name == name);
				if (n == null)
					return null;
			}
			return n;
		}

		#region load and save
		/// <summary>Reads a tree of the kind from the stream and closes it; null for no stream or another kind.</summary>
		public static SettingTreeNode LoadNodes(Stream stream, string kind)
		{
			if (stream == null)
				return null;
			try
			{
				var doc = new XmlDocument();
				doc.Load(stream);
				XmlElement root = doc.DocumentElement;
				if (root == null || root.Name != kind)
					return null;
				var ret = new SettingTreeNode();
				Read(root, ret);
				return ret;
			}
			finally
			{
				stream.Close();
			}
		}

		private static void Read(XmlElement el, SettingTreeNode node)
		{
			foreach (XmlNode c in el.ChildNodes)
			{
				if (c is XmlElement e && e.Name == "Node")
					Read(e, new SettingTreeNode(e.GetAttribute("Name"), e.HasAttribute("Data") ? e.GetAttribute("Data") : null, node));
			}
		}

		/// <summary>Writes the tree (this node's children) as the kind into the stream and closes it.</summary>
		public void SaveNodes(Stream stream, string kind)
		{
			if (stream == null)
				return;
			try
			{
				var doc = new XmlDocument();
				doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
				XmlElement root = doc.CreateElement(kind);
				doc.AppendChild(root);
				Write(doc, root, this);
				doc.Save(stream);
			}
			finally
			{
				stream.Close();
			}
		}

		private static void Write(XmlDocument doc, XmlElement el, SettingTreeNode node)
		{
			foreach (var c in node.Nodes)
			{
				XmlElement e = doc.CreateElement("Node");
				e.SetAttribute("Name", c.Name ?? "");
				if (c.Data != null)
					e.SetAttribute("Data", c.Data);
				el.AppendChild(e);
				Write(doc, e, c);
			}
		}

		public static SettingTreeNode LoadQuantNodes(Stream stream) => LoadNodes(stream, "QUANT");
		public static SettingTreeNode LoadReportNodes(Stream stream) => LoadNodes(stream, "REPORT");
		public static SettingTreeNode LoadExportNodes(Stream stream) => LoadNodes(stream, "EXPORT");
		public static SettingTreeNode LoadCommNodes(Stream stream) => LoadNodes(stream, "COMM");
		public void SaveQuantNode(Stream stream) => SaveNodes(stream, "QUANT");
		public void SaveReportNode(Stream stream) => SaveNodes(stream, "REPORT");
		public void SaveExportNode(Stream stream) => SaveNodes(stream, "EXPORT");
		public void SaveCommNode(Stream stream) => SaveNodes(stream, "COMM");
		#endregion

		public override string ToString() => Name;
	}
}
