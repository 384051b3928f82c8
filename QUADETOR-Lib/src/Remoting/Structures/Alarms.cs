/*
 * Plain settings classes for alarm monitoring. Alarms holds one threshold check, AlarmsStruct
 * groups a list of them with notification switches and a device URL, and AlarmsSetting holds
 * recipient lists, sound settings and an hourly SMS budget. The XmlElement and XmlIgnore
 * attributes shape what XmlSerializer writes, and XmlSerializer relies on the parameterless
 * constructors to rebuild these objects. The only logic is SMSLimit.CanSend, which spends a
 * per-hour quota, and AlarmsStruct.isAllDisabled.
 */
using QUADETOR.Communication;
using static QUADETOR.Structures.UniversalConfigs;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
    public class ActualValue
    {
        public string AlarmType { get; set; }
        public float ActValue { get; set; }

        public ActualValue()
        {
        }

        public ActualValue(InfoData data, float value)
        {
            AlarmType = data.name;
            // Convert.ToSingle turns data.val into ActValue, so a val that cannot be read as a
            // number throws here.
            ActValue = Convert.ToSingle(data.val);
        }
    }

    public class Alarms
    {
        public bool Enabled { get; set; }
        public float TresholdValue { get; set; }
        public int TresholdPercents { get; set; }
        public AlarmsTypes.TriggerAt TrigAt { get; set; }
        public byte ActualValueDigital { get; set; }
        public float ActualValue { get; set; }
        public string OwnTextOnAlarm { get; set; }

        public bool isDigital { get { return false; } }
        public int LowerThen { get; set; }
        public Alarms()
        {
        }
    }


    public class AlarmsSetting
    {
        public static string DefaultSoundLocation = "\\Sounds\\Alarm.wav";
        public static string DefaultFileLocation = "\\Alarms\\PlayAlarm.exe";

        [XmlElement("EmailAddrList")]
        public List<string> EmailAddrList { get; set; }
        [XmlElement("SNMPTrapAddrList")]
        public List<SNMPTrapSetting> SNMPTrapAddrList { get; set; }
        [XmlElement("SMSEmailAddrList")]
        public List<string> SMSEmailAddrList { get; set; }
        public AcousticAlarmSetting AcousticAlarmSet { get; set; }
        public SMSLimit SMSLimit { get; set; }

    }

    public class SMSLimit
    {
        /// <summary>
        /// Neither the reset time nor the counter is serialized. After deserialization
        /// LastSMSCounterReset is DateTime.MinValue, so the first CanSend call starts a new hour.
        /// </summary>
        [XmlIgnore]
        DateTime LastSMSCounterReset { get; set; }
        [XmlIgnore]
        int Count { get; set; }
        int _MaxSMSPerHour;

        [XmlElement("MaxSMSPerHour")]
        public int MaxSMSPerHour
        {
            get { return _MaxSMSPerHour; }
            // Setting the limit also refills the remaining count, so changing it part way through
            // an hour grants a full new quota.
            set 
            { 
                _MaxSMSPerHour = value;
                Count = value;
            }
        }

        /// <summary>
        /// Each true result uses one send. After more than an hour since the last reset, the count
        /// is refilled and the window restarts at this call. Within the hour the count goes down to
        /// zero and then false is returned. Example: with MaxSMSPerHour 3, calls give true, true,
        /// true, then false until an hour after the first.
        /// </summary>
        public bool CanSend
        {
            get
            {
                if ((DateTime.Now - LastSMSCounterReset > new TimeSpan(1, 0, 0)) )
                {
                    Count = _MaxSMSPerHour;
                    LastSMSCounterReset = DateTime.Now;
                    Count--;
                    return true;
                }
                else
                    if (Count > 0)
                    {
                        Count--;
                        return true;
                    }
                    else
                        return false;
            }

        }

        public SMSLimit(int limit)
        {
            MaxSMSPerHour = limit;
        }

        public SMSLimit()
        {

        }
    }

    public class AcousticAlarmSetting
    {
        public string SoundLocation { get; set; }
        public int SoundDuration { get; set; }

        public AcousticAlarmSetting() { }

        public AcousticAlarmSetting(string location, int duration)
        {
            SoundDuration = duration;
            SoundLocation = location;
        }
    }

    public class AlarmsStruct
    {
        [XmlElement("DeviceUrl")]
        public DeviceUrl DevUrl { get; set; }

        /// <summary>
        /// [min]
        /// </summary>
        public int LoopRepeatTime { get; set; }

        public bool MailAlert { get; set; }
        public bool SMSMailAlert { get; set; }

        public bool SNMPAlert { get; set; }

        public bool AcousticAlert { get; set; }

        public List<Alarms> Alarms { get; set; }

        public long LastCheckTime { get; set; }

        [XmlIgnore]
        public bool isAllDisabled
        {
            get
            {
                // The result is also true when Alarms is null or empty, not only when every alarm
                // has Enabled set to false.
                bool ret = true;

                if (this.Alarms != null && this.Alarms.Count > 0)
                {
                    foreach (Alarms alrm in this.Alarms)
                    {
                        ret &= !(alrm.Enabled);
                    }
                }
                return ret;
            }
        }
    }
}
