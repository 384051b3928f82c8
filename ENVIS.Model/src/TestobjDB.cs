/*
 * DevExpress XPO persistent object keyed by its Time field, created in a session with a time and
 * an int.
 */
using DevExpress.Xpo;
using System;

namespace ENVIS.Model
{
    public class TestobjDB : XPLiteObject
    {
        public TestobjDB(Session session, DateTime tim, int i) : base(session) { this.i = i; Time = tim; }
        public int data;
        [Key, Persistent]
        public DateTime Time;
        public int i;
    }
}
