/*
 * A key struct that stores only the measurement name. Time and Phase forward to the owner's TimeN
 * and PhaseN, so owner must be set before either is used.
 */
using System;
using DevExpress.Xpo;

namespace ENVIS.Model
{
    public struct SmpArchiveHDODBKey
    {
        [NonPersistent]
        public SmpArchiveHDODB owner;
        SmpMeasNameDB _measName;
        public SmpMeasNameDB measName { get { return _measName; } set { _measName = value; } }
        public DateTime Time { get { return owner.TimeN; } set { owner.TimeN = value; } }
        public byte Phase { get { return owner.PhaseN; } set { owner.PhaseN = value; } }
    }
}
