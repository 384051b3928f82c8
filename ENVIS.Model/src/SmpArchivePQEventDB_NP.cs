/*
 * Builds a non-persistent PQ event in one of two ways: from explicit values, or by handing a raw
 * record to the base class parser.
 */
using System;

using DevExpress.Xpo;

using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Structures;

namespace ENVIS.Model
{
//! Archiv z Power Quality události [SMP-4]
[NonPersistent]
public class SmpArchivePQEventDB_NP : SmpArchivePQEventDB
{
    public SmpArchivePQEventDB_NP(byte eventType, DateTime startTime, DateTime endTime, byte phase, float extreme, Session session, SmpMeasNameDB obj, SmpConfigsDB config)
        : base(session)
    {
        // The measurement goes into the inherited key, while the times and phase go into the
        // N-suffixed fields that the key struct's properties also read and write.
        _key.measName = obj;
        TimeN = startTime;
        stopTimeN = endTime;
        phaseN = phase;
        this.extreme = extreme;
        type = eventType;
        conf = config;
    }   
    public SmpArchivePQEventDB_NP(ByteArray structure, Session session, SmpMeasNameDB obj, SmpConfigsDB config) : base(structure, session, obj, config) { }
}
}
