using System;
using DevExpress.Xpo;

namespace ENVIS.Model;

public struct SmpArchiveMainDBKey
{
    private SmpMeasNameDB _measName;

    private DateTime _Time;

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

    [NonPersistent]
    public DateTime TimeLocal
    {
        get
        {
            return Time.ToLocalTime();
        }
        set
        {
            Time = value.ToUniversalTime();
        }
    }
}
