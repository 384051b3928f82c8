/*
 * Holds the key of one log record: the measurement, start and end times kept in UTC, a 16-bit
 * event type and a 64-bit extra value. The two Local properties convert to and from local time for
 * display.
 */
using System;

using DevExpress.Xpo;

using QUADETOR.Types;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace ENVIS.Model
{
public struct SmpArchiveLOGDBKey
{   
    public SmpMeasNameDB measName;
    public DateTime Time;
    public DateTime endTime;
    public ushort EventTypeId;
    public UInt64 Additional;

    [QuantityDescript("Start time", "s", "Time")]
    [NonPersistent]
    public DateTime TimeLocal { get { return Time.ToLocalTime(); } set { Time = value.ToUniversalTime(); } }
    [QuantityDescript("End time", "s", "Time")]
    [NonPersistent]
    public DateTime endTimeLocal { get { return endTime.ToLocalTime(); } set { endTime = value.ToUniversalTime(); } }
}
}
