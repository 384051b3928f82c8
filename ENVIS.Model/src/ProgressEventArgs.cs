/*
 * Event arguments carrying a Count set at construction and a Cancel flag, false by default, that
 * handlers can set.
 */
using System;
using QUADETOR.Structures;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using log4net;
using System.Security.Principal;

namespace ENVIS.Model
{
    public class ProgressEventArgs : EventArgs
    {
        public bool Cancel;
        public int Count;

        public ProgressEventArgs(int Count)
            : base()
        {
            this.Count = Count;
        }
    }
}
