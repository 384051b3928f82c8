using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using QUADETOR.Communication;
using QUADETOR.Lib;

namespace DashBoard3
{
    /// <summary>
    /// One row of the device tree: an instrument (its URL, login and the device manager that talks
    /// to it, with what the last identification showed), a group node, or one of the root nodes
    /// (Origins, Locator, Import). A link is a second place of an instrument in the tree: it points
    /// at the original (Odev, IDo) and shows its values.
    /// </summary>
    public class Device
    {
        public enum NodeType { None, Origins, Locator, Import }
        public enum Estatus { None, Ready, NotIdentified, NotConnected, Identyfing, EncryptionKey, Upgrading, Configuring, Downloading, Busy }
        /// <summary>The icon of the status column: how the last job on the device went (Work while one runs).</summary>
        public enum Estatus2 { None, OK, Err, Stop, Info, Work }

        /// <summary>This node's id, the original's (links) and the parent node's; -1: none.</summary>
        public int ID = -1, IDo = -1, IDp = -1;
        public Device Odev;
        public Device Parent;
        public List<Device> links = new List<Device>();
        public bool isNode;
        public NodeType nodetype = NodeType.None;
        public bool expand;
        public bool isLink { get { return IDo != -1 && !isNode; } }

        public DeviceUrl du;
        public DeviceManager devM;
        public string LogedUserName = "";
        public uint LogedUserPin;

        public string cNote = "", cDT = "", cOB = "", cRN = "", cSN = "", cIP = "", cFW = "";
        public Estatus status = Estatus.None;
        public Estatus2 status2 = Estatus2.None;
        public int progress;
        public string progressS = "";
        /// <summary>The job running on the device; while it is set the device is not edited.</summary>
        public BackgroundWorker bw;

        /// <summary>A group node.</summary>
        public Device()
        {
            isNode = true;
        }

        public Device(DeviceUrl du)
        {
            SetUrl(du);
        }

        /// <summary>A device or node as ToString wrote it (the saved device list).</summary>
        public Device(string s)
        {
            string[] p = s.Split('\t');
            ID = int.Parse(p[0], CultureInfo.InvariantCulture);
            IDo = int.Parse(p[1], CultureInfo.InvariantCulture);
            IDp = int.Parse(p[2], CultureInfo.InvariantCulture);
            isNode = p[3] == "1";
            nodetype = (NodeType)int.Parse(p[4], CultureInfo.InvariantCulture);
            expand = p[5] == "1";
            cNote = p[6];
            LogedUserName = p[8];
            LogedUserPin = uint.Parse(p[9], CultureInfo.InvariantCulture);
            cDT = p[10]; cOB = p[11]; cRN = p[12]; cSN = p[13]; cIP = p[14]; cFW = p[15];
            if (!isNode && !string.IsNullOrEmpty(p[7]))
                SetUrl(new DeviceUrl(p[7]));
        }

        private void SetUrl(DeviceUrl du)
        {
            this.du = du;
            devM = new DeviceManager(ENVIS.Business.ServiceFacade.serviceBll.deviceOperation, ENVIS.Facade.EnvisFacade.GetMRetisBll, ENVIS.Business.ServiceFacade.serviceBll, ENVIS.Facade.EnvisFacade.Instance, null, "QUADETOR-Lib", "2.5.24.17692");
            devM.AssignDevice(du);
            cIP = du.isTCP || du.isUDP || du.isTLS ? du.IP : du.ComName;
        }

        /// <summary>Another place of this device: the same values and device manager, no ids or links.</summary>
        public Device CopyDevice()
        {
            Device d = (Device)MemberwiseClone();
            d.ID = d.IDo = d.IDp = -1;
            d.Odev = null;
            d.Parent = null;
            d.links = new List<Device>();
            d.bw = null;
            return d;
        }

        /// <summary>The cells of the tree columns cNote, cStatus, cDT, cOB, cRN, cSN, cIP, cFW, cUser, cProgress.</summary>
        public object[] GetPole()
        {
            Device d = isLink && Odev != null ? Odev : this;
            if (isNode)
                return new object[] { cNote, null, null, null, null, null, null, null, null, null };
            return new object[] { cNote, d.status.ToString(), d.cDT, d.cOB, d.cRN, d.cSN, d.cIP, d.cFW, d.LogedUserName, d };
        }

        public override string ToString()
        {
            return string.Join("\t", new string[] {
                ID.ToString(CultureInfo.InvariantCulture), IDo.ToString(CultureInfo.InvariantCulture), IDp.ToString(CultureInfo.InvariantCulture),
                isNode ? "1" : "0", ((int)nodetype).ToString(CultureInfo.InvariantCulture), expand ? "1" : "0",
                Clean(cNote), du == null ? "" : du.ToString(), Clean(LogedUserName), LogedUserPin.ToString(CultureInfo.InvariantCulture),
                Clean(cDT), Clean(cOB), Clean(cRN), Clean(cSN), Clean(cIP), Clean(cFW) });
        }

        /// <summary>The separators of the saved list ('^' between devices, tab between fields) cannot stand in a value.</summary>
        private static string Clean(string s)
        {
            return (s ?? "").Replace('\t', ' ').Replace('^', ' ');
        }
    }
}
