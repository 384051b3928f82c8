/*
 * Value-type key pairing a measurement name with a record time kept in UTC, plus a non-persistent
 * local-time view that converts on each read and write.
 */
using System;
using System.IO.Ports;
using DevExpress.Xpo;
using QUADETOR.Structures;

namespace ENVIS.Model {
public struct SmpArchiveDBKey
{
    SmpMeasNameDB _measName;
    DateTime _Time;
    /// <summary>
    /// Delegates to ValueType's default hashing; Equals is not overridden.
    /// </summary>
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public SmpMeasNameDB measName
    {
        get
        {
            return _measName;
        }
        set
        {
            _measName = value;
        }
    }

    public DateTime Time
    {
        get
        {
            return _Time;
        }
        set
        {
            _Time = value;
        }
    }

    [QuantityDescript("record time","s","time")]
    [NonPersistent]
    public DateTime TimeLocal
    {
        get
        {
            return Time.ToLocalTime();
        }
        // ToUniversalTime treats Unspecified-kind values as local before converting.
        set
        {
            Time = value.ToUniversalTime();
        }
    }

    /// <summary>
    /// The time is stored as passed, without UTC conversion.
    /// </summary>
    public SmpArchiveDBKey(SmpMeasNameDB record, DateTime time)
    {
        _measName = record;
        _Time = time;
    }
}
}
