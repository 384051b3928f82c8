/*
 * Keeps a three-level tree of objects, their device identifies and those identifies' records in
 * memory, and mirrors it to an XML document whose root element is ObjectList, with nested Object,
 * Identify and Record elements. Loading parses the document into ObjectT, IdentifyT and RecordT
 * entries, and each entry keeps a link to the XmlNode it came from. Saving goes through
 * RefreshXML. It first deletes XML elements whose tree entries are gone, then rewrites or creates
 * the elements for every remaining entry, so child elements this code does not name stay in place.
 * Other members look up, add, copy and remove entries. Objects are matched either by reference
 * along their Parent chain or by their objekt text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DevExpress.Xpo;
using QUADETOR.Lib;
using QUADETOR.Types;
using QUADETOR.Structures.SMP;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace ENVIS.Model
{
    /// <summary>
    /// The document and TreeTistNode fields are reused between a load and a later save, so a save
    /// updates the loaded XML in place rather than rebuilding it.
    /// </summary>
    public class XMLObjectList
    {
        /// <summary>
        /// Passed into every SmpMeasNameDB, SmpIdentifyDB, ArchiveDefinition and SmpDeviceUrl that
        /// the reading methods create.
        /// </summary>
        private Session Session;

        /// <summary>
        /// Null until a load, or until the first RefreshXML creates an empty document with a UTF-8
        /// declaration.
        /// </summary>
        private System.Xml.XmlDocument document;
        /// <summary>
        /// Null when the loaded document had no ObjectList root; RefreshXML then replaces the
        /// document element with a fresh ObjectList.
        /// </summary>
        public System.Xml.XmlNode TreeTistNode;
        public XMLObjectList()
            : this(Session.DefaultSession)
        {
        }

        /// <summary>
        /// Top-level entries only; deeper objects hang off each entry's Objs, and identifies and
        /// records hang off Idents and Records.
        /// </summary>
        public List<ObjectT> Objekts = new List<ObjectT>();

        public XMLObjectList(Session Session)
        {
            this.Session = Session;
        }

        /// <summary>
        /// Always appends a new element, even if one with the same name exists, which is what
        /// repeated DeviceURL children need. A null Text writes nothing, while an empty string
        /// writes an element holding an empty text node.
        /// </summary>
        public void WriteTextNode(XmlNode node, string Name, string Text)
        {
            XmlDocument doc = node.OwnerDocument;

            if (Text == null)
                return;

            XmlNode newNode;
            newNode = doc.CreateNode(XmlNodeType.Element, Name, null);
            node.AppendChild(newNode);

            newNode.AppendChild(doc.CreateTextNode(Text));
        }

        /// <summary>
        /// Also sets obj.Parent to the parent's Objekt, so that FindObjekt and AddObjekt can later
        /// walk the chain upwards. A null obj returns null, and CreateObjectNode then skips that
        /// element's whole subtree.
        /// </summary>
        private ObjectT AddI(SmpObjectDB obj, ObjectT parent)
        {
            if (obj == null)
                return null;
            ObjectT ret = new ObjectT(obj);
            if (parent == null)
                Objekts.Add(ret);
            else
            {
                parent.Objs.Add(ret);
                obj.Parent = parent.Objekt;
            }
            return ret;
        }

        /// <summary>
        /// Objekts is not cleared here, so entries from an earlier load remain and the new ones are
        /// appended after them.
        /// </summary>
        public void LoadFromFile(string FileName)
        {
            document = new XmlDocument();
            document.Load(FileName);

            CreateTreeFromDocument();
        }

        public void LoadFromStream(Stream stream)
        {
            document = new XmlDocument();
            document.Load(stream);

            CreateTreeFromDocument();
        }


        /// <summary>
        /// Only direct Object children of the ObjectList root are read. Without that root the
        /// method returns and leaves TreeTistNode null and the tree unchanged.
        /// </summary>
        private void CreateTreeFromDocument()
        {
            TreeTistNode = document.SelectSingleNode("ObjectList");
            if (TreeTistNode == null)
            {
                return;
            }
            foreach (XmlNode node in TreeTistNode.SelectNodes("Object"))
            {
                CreateObjectNode(node, null);
            }
        }

        /// <summary>
        /// Recursive. Child Object elements are handled before Identify elements, the same order
        /// EditObjNodes writes in. An Object, Identify or Record that fails to parse is dropped
        /// together with everything nested under it.
        /// </summary>
        private void CreateObjectNode(XmlNode objNode, ObjectT parent)
        {
            SmpObjectDB objekt = ReadObject(objNode);
            ObjectT objT = AddI(objekt, parent);

            if (objT != null)
            {
                objT.Node = objNode;
                foreach (XmlNode node in objNode.SelectNodes("Object"))
                {
                    CreateObjectNode(node, objT);
                }
                foreach (XmlNode identNode in objNode.SelectNodes("Identify"))
                {
                    SmpIdentifyDB identify = ReadIdentify(identNode);
                    IdentifyT identT = objT.AddI(identify);
                    if (identT != null)
                    {
                        identT.Node = identNode;
                        foreach (XmlNode recNode in identNode.SelectNodes("Record"))
                        {
                            SmpMeasNameDB record = ReadRecord(recNode);
                            RecordT recT = identT.AddI(record);
                            if (recT != null)
                            {
                                recT.Node = recNode;
                                // A missing or non-numeric ID leaves id at 0, because TryParse
                                // writes 0 on failure, so such records share Id 0.
                                int id = 0;
                                int.TryParse(ReadText(recNode, "ID"), out id);
                                recT.Record.Id = id;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A non-empty record element is required, otherwise the result is null; UserName is
        /// optional. The record's Id is set by the caller from the ID element.
        /// </summary>
        public SmpMeasNameDB ReadRecord(XmlNode node)
        {
            string text = ReadText(node, "record");
            if (string.IsNullOrEmpty(text))
                return null;
            var record = new SmpMeasNameDB(Session);
            record.measName = text;

            text = ReadText(node, "UserName");
            if (!string.IsNullOrEmpty(text))
                record.UserName = text;

            return record;
        }
        /// <summary>
        /// DeviceNo, DeviceType and PropsType are required, and any failure returns null. For
        /// example, DeviceType "70000" overflows ushort and drops the identify with all its
        /// records. Every other field is optional: when its element is absent or unparsable, the
        /// new object's value is left as it was.
        /// </summary>
        public SmpIdentifyDB ReadIdentify(XmlNode node)
        {
            uint deviceNo;
            if (!uint.TryParse(ReadText(node, "DeviceNo"), out deviceNo))
                return null;

            ushort deviceType;
            if (!ushort.TryParse(ReadText(node, "DeviceType"), out deviceType))
                return null;

            EPropsType propsType;
            if (!QUADETORConvert.TryParseEnum(ReadText(node, "PropsType"), out propsType))
                return null;

            var identify = new SmpIdentifyDB(Session);
            identify.DeviceNo = deviceNo;
            identify.DeviceTypeDB = deviceType;
            identify.PropsTypeDB = propsType;

            // Assigned even when the element is missing, so the field becomes null rather than
            // keeping a default; UserName below is handled the same way.
            identify.AdeviceAddress = ReadText(node, "AdeviceAddress");

            string text = ReadText(node, "ArchiveDef");

            // Only the definition's name is stored in the XML. ApplyArchiveDefinitions can later
            // swap this instance for a shared one with the same Name.
            if (!string.IsNullOrEmpty(text))
                identify.ArchiveDef = new ArchiveDefinition(text, Session);

            // b and u are reused, which is harmless because each TryParse overwrites them; a
            // failed BootloaderVersion does not affect DeviceAddr.
            byte b;
            if (byte.TryParse(ReadText(node, "BootloaderVersion"), out b))
                identify.BootloaderVersion = b;

            if (byte.TryParse(ReadText(node, "DeviceAddr"), out b))
                identify.DeviceAddr = b;

            ushort u;
            if (ushort.TryParse(ReadText(node, "HardwareVersion"), out u))
                identify.HardwareVersion = u;

            if (ushort.TryParse(ReadText(node, "SoftwareModules"), out u))
                identify.SoftwareModules = u;

            if (ushort.TryParse(ReadText(node, "SoftwareVersion"), out u))
                identify.SoftwareVersion = u;

            if (ushort.TryParse(ReadText(node, "SubDeviceType"), out u))
                identify.SubDeviceTypeDB = u;
            if (ushort.TryParse(ReadText(node, "SubDeviceType2"), out u))
                identify.SubDeviceType2DB = u;
            if (ushort.TryParse(ReadText(node, "SubDeviceType3"), out u))
                identify.SubDeviceType3DB = u;
            if (ushort.TryParse(ReadText(node, "SubDeviceType4"), out u))
                identify.SubDeviceType4DB = u;
            if (ushort.TryParse(ReadText(node, "SubDeviceType5"), out u))
                identify.SubDeviceType5DB = u;
            if (ushort.TryParse(ReadText(node, "SubDeviceType6"), out u))
                identify.SubDeviceType6DB = u;
            ulong ul;
            if (ulong.TryParse(ReadText(node, "Archives"), out ul))
                identify.Archives = ul;

            identify.UserName = ReadText(node, "UserName");

            // A DeviceURL element is skipped when it does not hold exactly one text child, because
            // ReadText then leaves text null.
            foreach (XmlNode urlNode in node.SelectNodes("DeviceURL"))
            {
                ReadText(urlNode, out text);
                if (text != null)
                    identify.deviceUrl.Add(new SmpDeviceUrl(Session, text));
            }

            // Runs after every field has been assigned, so it receives the parsed values.
            identify.Identifycation.SetByIdent(identify);

            return identify;
        }

        /// <summary>
        /// Same scheme as ReadRecord: the objekt text is required and UserName is optional.
        /// </summary>
        public SmpObjectDB ReadObject(XmlNode node)
        {
            string text = ReadText(node, "objekt");
            if (string.IsNullOrEmpty(text))
                return null;
            var objekt = new SmpObjectDB(Session);
            objekt.objekt = text;

            text = ReadText(node, "UserName");
            if (!string.IsNullOrEmpty(text))
                objekt.UserName = text;

            return objekt;
        }

        /// <summary>
        /// A null node gives null rather than an empty array. Elements that fail ReadText are
        /// dropped, so the array can be shorter than the number of matching elements.
        /// </summary>
        public string[] ReadTextNodes(XmlNode node, string Name)
        {
            if (node == null)
                return null;
            List<string> list = new List<string>();
            string t;
            foreach (XmlNode nd in node.SelectNodes(Name))
            {
                if (ReadText(nd, out t))
                    list.Add(t);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Name is an XPath relative to node, and only the first match is read. The result is null
        /// when nothing matches or the match is not a single text child. node itself must not be
        /// null.
        /// </summary>
        public string ReadText(XmlNode node, string Name)
        {
            string ret = null;
            XmlNode tnode = node.SelectSingleNode(Name);
            ReadText(tnode, out ret);
            return ret;
        }

        /// <summary>
        /// Succeeds only for exactly one child that is a plain text node. For example, &lt;a/&gt;
        /// has no children, &lt;a&gt;x&lt;!--c--&gt;&lt;/a&gt; has two, and a CDATA child has a
        /// different NodeType, so all three give false and null.
        /// </summary>
        private bool ReadText(XmlNode node, out string Text)
        {
            Text = null;
            if (node == null)
                return false;
            if (node.ChildNodes.Count != 1)
                return false;
            XmlNode textNode = node.ChildNodes[0];
            if (textNode.NodeType != XmlNodeType.Text)
                return false;
            Text = textNode.Value;
            return true;
        }


        /// <summary>
        /// A null value removes the element instead of writing an empty one.
        /// </summary>
        public void ReWriteObject(XmlNode node, SmpObjectDB objekt)
        {
            ReWriteTextNode(node, "objekt", objekt.objekt);
            ReWriteTextNode(node, "UserName", objekt.UserName);
        }
        /// <summary>
        /// Id 0 removes the ID element, which mirrors loading, where a missing ID reads back as 0.
        /// </summary>
        public void ReWriteRecord(RecordT recT)
        {
            ReWriteTextNode(recT.Node, "record", recT.Record.measName);
            ReWriteTextNode(recT.Node, "UserName", recT.Record.UserName);
            ReWriteTextNode(recT.Node, "ID", recT.Record.Id == 0 ? null : recT.Record.Id.ToString());
        }
        /// <summary>
        /// SubDeviceType* and Archives go through the zero-means-absent helpers; the other numbers
        /// use the object overload, so a zero there is still written as "0". All DeviceURL elements
        /// are removed and rewritten in the order of deviceUrl. Children not named here are kept.
        /// </summary>
        public void ReWriteIdent(XmlNode node, SmpIdentifyDB identify)
        {
            ReWriteTextNode(node, "AdeviceAddress", identify.AdeviceAddress);
            ReWriteTextNode(node, "BootloaderVersion", identify.BootloaderVersion);
            ReWriteTextNode(node, "DeviceAddr", identify.DeviceAddr);
            ReWriteTextNode(node, "DeviceNo", identify.DeviceNo);
            ReWriteTextNode(node, "DeviceType", identify.DeviceTypeDB);
            ReWriteTextNode(node, "HardwareVersion", identify.HardwareVersion);
            ReWriteTextNode(node, "PropsType", identify.PropsTypeDB);
            ReWriteTextNode(node, "SoftwareModules", identify.SoftwareModules);
            ReWriteTextNode(node, "SoftwareVersion", identify.SoftwareVersion);
            ReWriteTextNodeUShort(node, "SubDeviceType", identify.SubDeviceTypeDB);
            ReWriteTextNodeUShort(node, "SubDeviceType2", identify.SubDeviceType2DB);
            ReWriteTextNodeUShort(node, "SubDeviceType3", identify.SubDeviceType3DB);
            ReWriteTextNodeUShort(node, "SubDeviceType4", identify.SubDeviceType4DB);
            ReWriteTextNodeUShort(node, "SubDeviceType5", identify.SubDeviceType5DB);
            ReWriteTextNodeUShort(node, "SubDeviceType6", identify.SubDeviceType6DB);
            ReWriteTextNodeULong(node, "Archives", identify.Archives);
            // Only the name is written; ReadIdentify rebuilds an ArchiveDefinition from it.
            ReWriteTextNode(node, "ArchiveDef", identify.ArchiveDef == null ? null : identify.ArchiveDef.Name);
            ReWriteTextNode(node, "UserName", identify.UserName);
            RemoveChilds(node, "DeviceURL");
            foreach (SmpDeviceUrl url in identify.deviceUrl)
                WriteTextNode(node, "DeviceURL", url.key.deviceUrl);
        }

        /// <summary>
        /// Zero is treated as absent, so the element is removed rather than written as "0".
        /// </summary>
        private void ReWriteTextNodeUShort(XmlNode node, string Name, ushort NewValue)
        {
            ReWriteTextNode(node, Name, NewValue == 0 ? null : NewValue.ToString());
        }
        private void ReWriteTextNodeULong(XmlNode node, string Name, ulong NewValue)
        {
            ReWriteTextNode(node, Name, NewValue == 0 ? null : NewValue.ToString());
        }
        /// <summary>
        /// Non-string values such as bytes, numbers and the PropsType enum bind here and are
        /// written with ToString. Reading the enum back relies on QUADETORConvert.TryParseEnum
        /// accepting that text.
        /// </summary>
        private void ReWriteTextNode(XmlNode node, string Name, object NewValue)
        {
            ReWriteTextNode(node, Name, NewValue == null ? null : NewValue.ToString());
        }
        /// <summary>
        /// Touches only the first child matching Name, so duplicates stay. An existing element is
        /// updated in place and keeps its position. RemoveAll clears its children and its
        /// attributes before the single new text node is added. A missing element is appended at
        /// the end, and a null value removes the element or does nothing.
        /// </summary>
        private void ReWriteTextNode(XmlNode node, string Name, string NewValue)
        {
            if (node == null) return;
            XmlDocument doc = node.OwnerDocument;

            XmlNode tnode = node.SelectSingleNode(Name);
            if (tnode == null)
            {
                if (NewValue == null)
                    return;
                else
                    tnode = node.AppendChild(doc.CreateNode(XmlNodeType.Element, Name, null));
            }
            else
            {
                if (NewValue == null)
                {
                    node.RemoveChild(tnode);
                    return;
                }
                else
                    tnode.RemoveAll();
            }

            tnode.AppendChild(doc.CreateTextNode(NewValue));

        }

        private void RemoveChilds(XmlNode node, string Name)
        {
            if (node == null) return;
            foreach (XmlNode tnode in node.SelectNodes(Name))
                node.RemoveChild(tnode);
        }

        /// <summary>
        /// Four steps: create a document if none exists, make sure TreeTistNode is this document's
        /// ObjectList, prune elements whose entries were removed, then rewrite every entry. Returns
        /// each distinct ArchiveDefinition referenced by an identify, with distinctness decided by
        /// List.Contains.
        /// </summary>
        public List<ArchiveDefinition> RefreshXML()
        {
            if (document == null)
            {
                document = new XmlDocument();
                document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", null));
            }


            // Covers a new document and a loaded file that had no ObjectList root. Any existing
            // root element is removed, because an XML document can hold only one.
            if (TreeTistNode == null || TreeTistNode.OwnerDocument != document)
            {
                if (document.DocumentElement != null)
                    document.RemoveChild(document.DocumentElement);
                TreeTistNode = document.AppendChild(document.CreateNode(XmlNodeType.Element, "ObjectList", null));
            }


            // Pruning runs before editing, and it only looks at links that existed before this
            // call; elements created by EditObjNodes below are already linked to their entries.
            foreach (XmlNode node in TreeTistNode.SelectNodes("Object"))
            {
                RemoveObjNodes(node, null, TreeTistNode);
            }

            List<ArchiveDefinition> archDefs = new List<ArchiveDefinition>();
            foreach (ObjectT objT in Objekts)
            {
                EditObjNodes(objT, TreeTistNode, archDefs);
            }
            return archDefs;
        }

        /// <summary>
        /// An element is kept only if some entry at the matching tree level holds that exact
        /// XmlNode instance as its Node. Unmatched Object, Identify and Record elements are removed
        /// with their whole subtree. Kept elements are searched further for stale children.
        /// </summary>
        private void RemoveObjNodes(XmlNode node, ObjectT parent, XmlNode parentNode)
        {
            ObjectT objT = null; IdentifyT identT = null;
            bool nodeNotFound = true;
            List<ObjectT> objs = parent == null ? Objekts : parent.Objs;
            foreach (ObjectT obj in objs)
            {
                if (obj.Node == node)
                {
                    objT = obj;
                    nodeNotFound = false;
                    break;
                }
            }
            if (nodeNotFound)
            {
                parentNode.RemoveChild(node);
                return;
            }
            foreach (XmlNode nod in node.SelectNodes("Object"))
            {
                RemoveObjNodes(nod, objT, node);
            }
            foreach (XmlNode nid in node.SelectNodes("Identify"))
            {
                nodeNotFound = true;
                foreach (IdentifyT idn in objT.Idents)
                    if (idn.Node == nid)
                    {
                        identT = idn;
                        nodeNotFound = false;
                        break;
                    }
                if (nodeNotFound)
                    node.RemoveChild(nid);
                else
                    foreach (XmlNode rcd in nid.SelectNodes("Record"))
                    {
                        nodeNotFound = true;
                        foreach (RecordT recT in identT.Records)
                            if (recT.Node == rcd)
                            {
                                nodeNotFound = false;
                                break;
                            }
                        if (nodeNotFound)
                            nid.RemoveChild(rcd);
                    }
            }
        }

        /// <summary>
        /// Entries without an XML element get a new one appended after their existing siblings, and
        /// existing elements are updated in place. Child objects are written before identifies, and
        /// each identify's records after it. ArchiveDefs are collected along the way.
        /// </summary>
        private void EditObjNodes(ObjectT objT, XmlNode parentNode, List<ArchiveDefinition> archDefs)
        {
            if (objT.Node == null)
                objT.Node = parentNode.AppendChild(document.CreateNode(XmlNodeType.Element, "Object", null));
            ReWriteObject(objT.Node, objT.Objekt);
            foreach (ObjectT node in objT.Objs)
            {
                EditObjNodes(node, objT.Node, archDefs);
            }
            foreach (IdentifyT idn in objT.Idents)
            {
                if (idn.Node == null)
                    idn.Node = objT.Node.AppendChild(document.CreateNode(XmlNodeType.Element, "Identify", null));
                if (idn.Identify.ArchiveDef != null && !archDefs.Contains(idn.Identify.ArchiveDef))
                    archDefs.Add(idn.Identify.ArchiveDef);
                ReWriteIdent(idn.Node, idn.Identify);
                foreach (RecordT ncd in idn.Records)
                {
                    if (ncd.Node == null)
                        ncd.Node = idn.Node.AppendChild(document.CreateNode(XmlNodeType.Element, "Record", null));
                    ReWriteRecord(ncd);
                }
            }
        }

        /// <summary>
        /// The archive definitions returned by RefreshXML are discarded here. A missing target
        /// directory is created first; for a bare file name GetDirectoryName gives an empty string,
        /// and that step is skipped.
        /// </summary>
        public void WriteToFile(string FileName)
        {
            RefreshXML();
            string path = Path.GetDirectoryName(FileName);
            if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
                Directory.CreateDirectory(path);
            document.Save(FileName);
        }

        public void WriteToStream(Stream stream)
        {
            RefreshXML();
            document.Save(stream);
        }

        /// <summary>
        /// Builds the chain from objekt up to its root. For C with Parent B and B with Parent A the
        /// list is [C, B, A]: A is matched in Objekts, then B in A.Objs, then C in B.Objs. Matching
        /// is by reference, and any miss, or a null objekt, returns null.
        /// </summary>
        private ObjectT FindObjekt(SmpObjectDB objekt)
        {
            List<SmpObjectDB> list = new List<SmpObjectDB>();
            while (objekt != null)
            {
                list.Add(objekt);
                objekt = objekt.Parent;
            }

            int cnt = list.Count;
            ObjectT parent = null;
            SmpObjectDB objdb;
            if (cnt > 0)
            {
                objdb = list[cnt - 1];
                foreach (ObjectT obj in Objekts)
                {
                    if (objdb == obj.Objekt)
                    {
                        parent = obj;
                        break;
                    }
                }
                if (parent == null)
                    return null;
            }

            for (int i = cnt - 2; i >= 0; i--)
            {
                objdb = list[i];
                bool found = false;
                foreach (ObjectT obj in parent.Objs)
                {
                    if (objdb == obj.Objekt)
                    {
                        parent = obj;
                        found = true;
                        break;
                    }
                }
                if (!found)
                    return null;
            }
            return parent;
        }

        /// <summary>
        /// Same chain walk as FindObjekt, but each level is matched by its objekt text, and missing
        /// levels are created. For A/B/C where A and B exist by name, only C is added, under the
        /// existing B. The result holds the tree's instance, which may not be the one passed in.
        /// </summary>
        private ObjectT AddObjekt(SmpObjectDB objekt)
        {
            List<SmpObjectDB> list = new List<SmpObjectDB>();
            while (objekt != null)
            {
                list.Add(objekt);
                objekt = objekt.Parent;
            }

            ObjectT parent = null;

            int cnt = list.Count;
            SmpObjectDB objdb;
            string s;
            ObjectT obT;
            if (cnt > 0)
            {
                objdb = list[cnt - 1];
                s = objdb.objekt;
                foreach (ObjectT obj in Objekts)
                {
                    if (s == obj.Objekt.objekt)
                    {
                        parent = obj;
                        break;
                    }
                }
                if (parent == null)
                {
                    parent = new ObjectT(objdb);
                    Objekts.Add(parent);
                }
            }

            for (int i = cnt - 2; i >= 0; i--)
            {
                objdb = list[i];
                // Each passed-in object is re-pointed to the tree's matching parent instance.
                // Later FindObjekt calls on it then follow the chain to the same instances.
                objdb.Parent = parent.Objekt;
                s = objdb.objekt;
                bool found = false;
                foreach (ObjectT obj in parent.Objs)
                {
                    if (s == obj.Objekt.objekt)
                    {
                        parent = obj;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    obT = new ObjectT(objdb);
                    parent.Objs.Add(obT);
                    parent = obT;
                }
            }
            return parent;
        }

        /// <summary>
        /// The text after the last '#' in measName is taken as an ID when it is a positive integer;
        /// for example, "Voltage#12" looks for Id 12 across the whole tree. On a hit, the existing
        /// record is returned and only its identify's ArchiveDef is updated. "Voltage", "Voltage#0"
        /// and "a#x" all go to AddRecord.
        /// </summary>
        public RecordT AddRecordID(SmpMeasNameDB record)
        {
            string[] recl = record.measName.Split(new char[] { '#' });
            int cl = recl.Length;
            uint id;
            if (cl > 1 && uint.TryParse(recl[cl - 1], out id) && id > 0)
            {
                foreach (ObjectT obj in Objekts)
                {
                    RecordT recfound = FindRecordByID(obj, id);
                    if (recfound != null)
                    {
                        recfound.Record.identifyDB.ArchiveDef = record.identifyDB.ArchiveDef;
                        return recfound;
                    }
                }
            }

            return AddRecord(record);
        }

        /// <summary>
        /// Finds the record with this Id and places a clone next to it in the same identify. Its
        /// name is the stripped base name plus the smallest free "(n)" suffix: with "Temp(1)"
        /// taken, the result is "Temp(2)". Its Id comes from GetFreeID. The new RecordT has no XML
        /// element yet, so RefreshXML will create one. When nothing is found, old and the result
        /// are null.
        /// </summary>
        internal SmpMeasNameDB AddRecordCopy(int id, out SmpMeasNameDB old)
        {
            RecordT recT = null;
            IdentifyT idenT = null;
            foreach (ObjectT obj in Objekts)
            {
                // The int Id is cast to uint. A negative id becomes a large value that no int Id
                // equals, because the comparison widens both sides to long.
                recT = FindRecordByID(obj, (uint)id, ref idenT);
                if (recT != null)
                {
                    old = recT.Record;
                    string name1 = old.measName;
                    QUADETORConvert.GetNumberFromBracketAtEnd(ref name1, true);
                    var names = idenT.Records.Select(a => a.Record.measName).ToHashSet();

                    string newname = null;
                    // If every suffix up to 1000000 is taken, the loop ends with newname at the
                    // last candidate even though it is in use.
                    for (int ni = 1; ni <= 1000000; ni++)
                    {
                        newname = name1 + "(" + ni.ToString() + ")";
                        if (!names.Contains(newname))
                            break;
                    }

                    // old.Id is itself in use, so GetFreeID returns the lowest unused positive Id
                    // rather than old.Id.
                    int Id = GetFreeID(old.Id);

                    SmpMeasNameDB ret = old.Clone(old.Session, false);
                    ret.Id = Id;
                    ret.measName = newname;
                    idenT.Records.Add( new RecordT(ret));
                    return ret;
                }
            }
            old = null;
            return null;
        }

        /// <summary>
        /// Depth-first: this object's identifies are searched before its children, and the first
        /// match wins.
        /// </summary>
        private RecordT FindRecordByID(ObjectT parent, uint id)
        {
            foreach (IdentifyT identT in parent.Idents)
            {
                foreach (RecordT recT in identT.Records)
                {
                    if (recT.Record.Id == id)
                        return recT;
                }
            }
            RecordT recf;
            foreach (ObjectT childT in parent.Objs)
            {
                recf = FindRecordByID(childT, id);
                if (recf != null)
                    return recf;
            }
            return null;
        }

        /// <summary>
        /// Same search, but it also reports the identify holding the match; ident is left untouched
        /// when nothing is found.
        /// </summary>
        private RecordT FindRecordByID(ObjectT parent, uint id, ref IdentifyT ident)
        {
            foreach (IdentifyT identT in parent.Idents)
            {
                foreach (RecordT recT in identT.Records)
                {
                    if (recT.Record.Id == id)
                    {
                        ident = identT;
                        return recT;
                    }
                }
            }
            RecordT recf;
            foreach (ObjectT childT in parent.Objs)
            {
                recf = FindRecordByID(childT, id, ref ident);
                if (recf != null)
                    return recf;
            }
            return null;
        }

        /// <summary>
        /// The record must already reference its identify, and the identify its object chain.
        /// AddObjekt places or creates the objects by name, then objT.Add and identT.Add attach the
        /// rest. A null at any step gives null.
        /// </summary>
        public RecordT AddRecord(SmpMeasNameDB record)
        {
            if (record == null || record.identifyDB == null)
                return null;
            SmpObjectDB obj = record.identifyDB.objekt;
            ObjectT objT = AddObjekt(obj);
            if (objT == null)
                return null;
            IdentifyT identT = objT.Add(record.identifyDB);
            if (identT == null)
                return null;
            return identT.Add(record, this);

        }

        /// <summary>
        /// Dispatches on the runtime type and returns the tree's instance, which can differ from
        /// obj when an object with the same name already exists. An identify without a placeable
        /// object falls through the later type checks and ends up null.
        /// </summary>
        public IInstrumentList AddItem(IInstrumentList obj)
        {
            if (obj == null)
                return null;
            if (obj is SmpObjectDB)
            {
                ObjectT ret = AddObjekt((SmpObjectDB)obj);
                if (ret != null)
                    return ret.Objekt;
                return null;
            }
            if (obj is SmpIdentifyDB)
            {
                SmpIdentifyDB ident = (SmpIdentifyDB)obj;
                ObjectT objT = AddObjekt(ident.objekt);
                if (objT != null)
                {
                    IdentifyT identT = objT.Add(ident);
                    if (identT != null)
                        return identT.Identify;
                    return null;
                }
            }
            if (obj is SmpMeasNameDB)
            {
                RecordT recT = AddRecord((SmpMeasNameDB)obj);
                if (recT != null)
                    return recT.Record;
                return null;
            }
            return null;
        }

        /// <summary>
        /// Pre-order flattening of the whole tree: each object comes before its descendants.
        /// </summary>
        public SmpObjectDB[] GetObjects()
        {
            if (Objekts == null)
                return null;
            List<SmpObjectDB> list = new List<SmpObjectDB>();
            foreach (ObjectT obj in Objekts)
            {
                GetObjects(obj, list);
            }
            return list.ToArray();
        }

        private void GetObjects(ObjectT parent, List<SmpObjectDB> list)
        {
            list.Add(parent.Objekt);
            foreach (ObjectT child in parent.Objs)
                GetObjects(child, list);
        }

        /// <summary>
        /// Returns direct children only. A non-null objekt must be found by FindObjekt, that is, by
        /// the same instances along its Parent chain, because the result is used without a null
        /// check.
        /// </summary>
        public SmpObjectDB[] GetObjects(SmpObjectDB objekt)
        {
            if (Objekts == null)
                return null;
            List<SmpObjectDB> list = new List<SmpObjectDB>();
            if (objekt == null)
            {
                foreach (ObjectT obj in Objekts)
                    list.Add(obj.Objekt);
            }
            else
            {
                foreach (ObjectT obj in FindObjekt(objekt).Objs)
                    list.Add(obj.Objekt);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Searches the whole subtree in pre-order but lists only objects with at least one
        /// identify. An objekt that cannot be found gives an empty array.
        /// </summary>
        public SmpObjectDB[] GetObjectsWithIdents(SmpObjectDB objekt)
        {
            if (Objekts == null)
                return null;
            List<SmpObjectDB> list = new List<SmpObjectDB>();
            if (objekt == null)
            {
                foreach (ObjectT obj in Objekts)
                    GetObjectsWithIdents(obj, list);
            }
            else
            {
                ObjectT obj = FindObjekt(objekt);
                if (obj != null)
                    GetObjectsWithIdents(obj, list);
            }
            return list.ToArray();
        }

        private void GetObjectsWithIdents(ObjectT objT, List<SmpObjectDB> list)
        {
            if (objT.Idents.Count > 0)
                list.Add(objT.Objekt);
            foreach (ObjectT child in objT.Objs)
                GetObjectsWithIdents(child, list);
        }

        /// <summary>
        /// With null it covers the whole tree, each object's descendants before its own identifies.
        /// Otherwise it returns only that object's own identifies; like GetObjects, the object must
        /// be found by FindObjekt.
        /// </summary>
        public SmpIdentifyDB[] GetIdentify(SmpObjectDB objekt)
        {
            if (Objekts == null)
                return null;
            List<SmpIdentifyDB> list = new List<SmpIdentifyDB>();
            if (objekt == null)
            {
                foreach (ObjectT par in Objekts)
                    GetIdentify(par, list);
            }
            else
            {
                foreach (IdentifyT idn in FindObjekt(objekt).Idents)
                    list.Add(idn.Identify);
            }
            return list.ToArray();
        }

        private void GetIdentify(ObjectT parent, List<SmpIdentifyDB> list)
        {
            foreach (ObjectT child in parent.Objs)
                GetIdentify(child, list);

            foreach (IdentifyT identT in parent.Idents)
                list.Add(identT.Identify);
        }

        /// <summary>
        /// Every record of the tree.
        /// </summary>
        public SmpMeasNameDB[] GetRecord()
        {
            return GetRecord((SmpObjectDB)null);
        }

        /// <summary>
        /// Null covers every record, children first. A given objekt yields only the records of its
        /// own identifies, not those of its descendants, and it must be found by FindObjekt.
        /// </summary>
        public SmpMeasNameDB[] GetRecord(SmpObjectDB objekt)
        {
            if (Objekts == null)
                return null;
            List<SmpMeasNameDB> list = new List<SmpMeasNameDB>();
            if (objekt == null)
            {
                foreach (ObjectT par in Objekts)
                    GetRecord(par, list);
            }
            else
            {
                foreach (IdentifyT idn in FindObjekt(objekt).Idents)
                    foreach (RecordT rec in idn.Records)
                        list.Add(rec.Record);
            }
            return list.ToArray();
        }

        private void GetRecord(ObjectT parent, List<SmpMeasNameDB> list)
        {
            foreach (ObjectT child in parent.Objs)
                GetRecord(child, list);

            foreach (IdentifyT idn in parent.Idents)
                foreach (RecordT rec in idn.Records)
                    list.Add(rec.Record);
        }

        /// <summary>
        /// Locates the owner object through ident.objekt, then the identify by reference. The
        /// result is empty when that identify is not in the owner's list.
        /// </summary>
        public SmpMeasNameDB[] GetRecord(SmpIdentifyDB ident)
        {
            if (ident == null)
                return GetRecord((SmpObjectDB)null);
            if (Objekts == null)
                return null;

            List<SmpMeasNameDB> list = new List<SmpMeasNameDB>();

            foreach (IdentifyT idn in FindObjekt(ident.objekt).Idents)
                if (idn.Identify == ident)
                {
                    foreach (RecordT rec in idn.Records)
                        list.Add(rec.Record);
                    break;
                }

            return list.ToArray();

        }

        /// <summary>
        /// Removes by reference from the tree only; the XML changes on the next RefreshXML. Each
        /// loop steps i and cnt back after RemoveAt, so every occurrence is removed, not just the
        /// first. Removing an object drops its whole subtree. A record is searched for in all
        /// identifies of its owner object.
        /// </summary>
        public void Remove(IInstrumentList obj)
        {
            if (Objekts == null)
                return;
            int cnt;
            if (obj is SmpObjectDB)
            {
                SmpObjectDB objT = obj as SmpObjectDB;
                List<ObjectT> Parent = null;
                if (objT.Parent == null)
                    Parent = Objekts;
                else
                {
                    ObjectT parent = FindObjekt(objT.Parent);
                    if (parent != null)
                        Parent = parent.Objs;
                }
                if (Parent != null)
                {
                    cnt = Parent.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        if (Parent[i].Objekt == obj)
                        {
                            Parent.RemoveAt(i);
                            i--;
                            cnt--;
                        }
                    }
                }
                return;
            }
            if (obj is SmpIdentifyDB)
            {
                SmpIdentifyDB identify = obj as SmpIdentifyDB;
                SmpObjectDB objT = identify.objekt;
                if (objT == null)
                    return;
                ObjectT parent = FindObjekt(objT);
                if (parent != null)
                {
                    List<IdentifyT> Ident = parent.Idents;
                    cnt = Ident.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        if (Ident[i].Identify == identify)
                        {
                            Ident.RemoveAt(i);
                            i--;
                            cnt--;
                        }
                    }
                }
                return;
            }
            if (obj is SmpMeasNameDB)
            {
                SmpMeasNameDB rec = obj as SmpMeasNameDB;
                SmpIdentifyDB ident = rec.identifyDB;
                if (ident == null)
                    return;
                SmpObjectDB objT = ident.objekt;
                if (objT == null)
                    return;
                ObjectT parent = FindObjekt(objT);
                if (parent != null)
                {
                    foreach (IdentifyT identt in parent.Idents)
                    {
                        List<RecordT> Rec = identt.Records;
                        cnt = Rec.Count;
                        for (int i = 0; i < cnt; i++)
                        {
                            if (Rec[i].Record == rec)
                            {
                                Rec.RemoveAt(i);
                                i--;
                                cnt--;
                            }
                        }
                    }
                }
                return;
            }
        }

        public override string ToString()
        {
            string ret = "";
            foreach (ObjectT obj in Objekts)
            {
                ret += ObjToStr(obj, null);
            }
            return ret;
        }

        private string ObjToStr(ObjectT obj, string sp)
        {
            string ret = sp + "-" + obj.Objekt.ToString() + "\r\n";
            foreach (ObjectT child in obj.Objs)
                ret += ObjToStr(child, sp + "   |");
            foreach (IdentifyT child in obj.Idents)
            {
                ret += sp + "   |-" + child.Identify.ToString() + "\r\n";
                foreach (RecordT recT in child.Records)
                {
                    ret += sp + "   |   |-" + recT.Record.ToString() + "\r\n";
                }
            }
            return ret;
        }

        /// <summary>
        /// Replaces each identify's ArchiveDef with the dictionary's instance of the same Name, or
        /// with null when the name is not a key. Only identifies of the top-level entries in
        /// Objekts are visited. A null or empty dictionary changes nothing.
        /// </summary>
        public void ApplyArchiveDefinitions(Dictionary<string, ArchiveDefinition> archiveDefs)
        {
            if (archiveDefs == null || archiveDefs.Count <= 0)
                return;

            ArchiveDefinition archDef;
            string defName;
            foreach (ObjectT objt in Objekts)
            {
                foreach (var ident in objt.Idents)
                {
                    if (ident.Identify.ArchiveDef != null)
                    {
                        defName = ident.Identify.ArchiveDef.Name;
                        ident.Identify.ArchiveDef = archiveDefs.TryGetValue(defName, out archDef) ? archDef : null;
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first, returning the first match; ID 0 matches any record that was loaded without
        /// an ID.
        /// </summary>
        public SmpMeasNameDB GetRecord(int ID)
        {
            return GetRecord(ID, Objekts);
        }

        private SmpMeasNameDB GetRecord(int ID, List<ObjectT> objs)
        {
            if (objs == null)
                return null;
            SmpMeasNameDB ret;
            foreach (ObjectT obj in objs)
            {
                foreach (IdentifyT ident in obj.Idents)
                {
                    foreach (RecordT rec in ident.Records)
                    {
                        if (rec.Record.Id == ID)
                            return rec.Record;
                    }
                }
                ret = GetRecord(ID, obj.Objs);
                if (ret != null)
                    return ret;
            }
            return null;
        }

        /// <summary>
        /// Returns ID if no record uses it, treating 0 as 1; otherwise it returns the smallest
        /// unused positive Id. With Ids {1,2,4}, asking for 2 gives 3; with {1,2,3}, asking for 1
        /// gives 4; with {3,5}, asking for 3 gives 1, because prev starts at 0. The list is local,
        /// so nothing is reserved between calls.
        /// </summary>
        internal int GetFreeID(int ID)
        {
            List<int> list = new List<int>();
            GetRecordIDs(Objekts, list);
            list.Sort();
            if (ID == 0)
                ID = 1;
            int cnt = list.Count;
            int idx = list.BinarySearch(ID);
            if (idx >= 0)
            {
                int prev = 0;
                for (int i = 0; i < cnt; i++)
                {
                    if (list[i] - prev > 1)
                    {
                        ID = prev + 1;
                        list.Insert(i, ID);
                        return ID;
                    }
                    prev = list[i];
                }
                ID = prev + 1;
                list.Add(ID);
            }
            else
            {
                list.Insert(~idx, ID);
            }
            return ID;
        }


        /// <summary>
        /// Collects every Id in the tree, including zeros and duplicates.
        /// </summary>
        private void GetRecordIDs(List<ObjectT> obj, List<int> IDs)
        {
            foreach (ObjectT par in obj)
            {
                foreach (IdentifyT identT in par.Idents)
                {
                    foreach (RecordT recT in identT.Records)
                    {
                        IDs.Add(recT.Record.Id);
                    }
                }
                GetRecordIDs(par.Objs, IDs);
            }
        }

        /// <summary>
        /// Walks the path of objekt names from the root and takes the first match at each level,
        /// starting from a placeholder entry whose Objs is Objekts. An identify matches on
        /// DeviceNo, propsType, deviceType, AdeviceAddress and ArchiveDef, where the ArchiveDefs
        /// match as the same instance or by equal Name, so two nulls match. The record is then
        /// matched on exact measName. ident must not be null.
        /// </summary>
        public SmpMeasNameDB GetRecord(string[] objekt, SmpIdentify ident, string record)
        {
            if (Objekts == null)
                return null;
            if (objekt == null || objekt.Length < 1)
                return null;
            int cnt = objekt.Length;
            string str;
            bool nf;
            var parent = new ObjectT(null) { Objs = Objekts };
            for (int i = 0; i < cnt; i++)
            {
                str = objekt[i];
                nf = true;
                foreach (ObjectT obj in parent.Objs)
                {
                    if (obj.Objekt.objekt == str)
                    {
                        parent = obj;
                        nf = false;
                        break;
                    }
                }
                if (nf)
                    return null;
            }
            IdentifyT identFound = null;
            foreach (IdentifyT iden in parent.Idents)
            {
                var smpident = iden.Identify;
                if (smpident.DeviceNo == ident.DeviceNo &&
                    smpident.Identifycation.propsType == ident.Identifycation.propsType &&
                    smpident.Identifycation.deviceType == ident.Identifycation.deviceType &&
                    smpident.AdeviceAddress == ident.AdeviceAddress &&
                    ((smpident.ArchiveDef == ident.ArchiveDef) || (smpident.ArchiveDef?.Name == ident.ArchiveDef?.Name)))
                {
                    identFound = iden;
                    break;
                }

            }
            if (identFound == null)
                return null;
            foreach (RecordT rec in identFound.Records)
            {
                if (rec.Record.measName == record)
                    return rec.Record;
            }
            return null;
        }
    }
}
