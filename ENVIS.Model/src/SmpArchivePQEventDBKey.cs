/*
 * Presents a PQ event record as a key. Only measName is stored in the struct itself; every other
 * property reads and writes straight through to the pqEvent object. Because pqEvent is a class
 * reference, all copies of the struct share and change the same event. Every property except
 * measName throws if pqEvent is null.
 */
using System;

using DevExpress.Xpo;

using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Structures;

namespace ENVIS.Model
{
//! Klic archivu povrchnich udalosti [SMP-4]
public struct SmpArchivePQEventDBKey
{
    [NonPersistent]
    public SmpArchivePQEventDB pqEvent;
    SmpMeasNameDB _measName;
    public SmpMeasNameDB measName { get { return _measName; } set { _measName = value; } }
    public DateTime stopTime { get { return pqEvent.stopTimeN; } set { pqEvent.stopTimeN = value; } }
    public DateTime Time { get { return pqEvent.TimeN; } set { pqEvent.TimeN = value; } }

    [QuantityDescript("Start time", "s", "Time")]
    [NonPersistent]
    public DateTime TimeLocal { get { return pqEvent.TimeN.ToLocalTime(); } set { pqEvent.TimeN = value.ToUniversalTime(); } }
    [QuantityDescript("End time", "s", "Time")]
    [NonPersistent]
    public DateTime stopTimeLocal { get { return pqEvent.stopTimeN.ToLocalTime(); } set { pqEvent.stopTimeN = value.ToUniversalTime(); } }

    public byte PQEventTypeId { get { return pqEvent.type; } set { pqEvent.type = value; } }
    public byte phase { get { return pqEvent.phaseN; } set { pqEvent.phaseN = value; } }
}
}
