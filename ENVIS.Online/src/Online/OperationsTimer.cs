/*
 * Keeps scheduled operations as LaunchTimes records, each a three-slot long array of device ID,
 * operation ID and time. ListLaunchTimes holds them in ascending time order. It can report the
 * earliest time, and GetNextTimes hands out and removes every entry inside a fixed window after
 * that time. OperationTimer wraps a System.Timers.Timer and forwards its elapse to a handler that
 * is cleared after it runs. The locks are static, so all instances of each class share one lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Net.Mail;
using System.Net.Mime;
using System.Data.SqlClient;
using QUADETOR.Lib.DT;
using System.Net.Sockets;
using System.ServiceProcess;
using log4net;
using System.Timers;
using System.IO.Compression;

namespace ENVIS.Online
{
    /// <summary>
    /// class for periodical operations
    /// have launch times in List of launchtimes structure
    /// </summary>
    public class OperationsTimer
    {
        /// <summary>
        /// Done forwards each elapse of Timer_Main to Elapsed and then clears it, so an assigned
        /// handler runs at most once. Later elapses (AutoReset defaults to true) call nothing until
        /// Elapsed is set again.
        /// </summary>
        public class OperationTimer
        {
            #region Locks

            /// <summary>
            /// Shared by every OperationTimer instance, so one timer's Start or Stop can wait on
            /// another's.
            /// </summary>
            static private object Lock_MainTimer = new object();
            static private object Lock_SetFor = new object();

            #endregion

            #region EventHandlers

            /// <summary>
            /// Exposed through a plain property, so callers replace the handler with = instead of
            /// adding to it.
            /// </summary>
            private event EventHandler _Elapsed;

            public EventHandler Elapsed
            {
                get { return _Elapsed; }
                set { _Elapsed = value; }
            }

            /// <summary>
            /// Called on a thread-pool thread by System.Timers.Timer. The handler runs outside the
            /// lock; only the clearing is locked.
            /// </summary>
            private void Done(object obj, EventArgs e)
            {
                if (_Elapsed != null)
                    _Elapsed(obj, e);

                lock (Lock_MainTimer)
                {
                    Elapsed = null;
                }
            }



            #endregion

            #region Definitions
            private LaunchTimes _SetFor;

            private System.Timers.Timer Timer_Main = new System.Timers.Timer();

            #endregion
            #region Constructors

            /// <summary>
            /// The timer keeps its default 100 ms interval and stays stopped until Start or
            /// SetIntervalAndStart.
            /// </summary>
            public OperationTimer()
            {
                lock (Lock_MainTimer)
                {
                    Timer_Main.Elapsed += new ElapsedEventHandler(Done);
                }
            }

            /// <summary>
            /// Stores the handler; the interval is only applied by SetIntervalAndStart.
            /// </summary>
            public OperationTimer(double interval, EventHandler elapsed)
            {
                lock (Lock_MainTimer)
                {
                    Timer_Main.Elapsed += new ElapsedEventHandler(Done);
                    Elapsed = elapsed;
                }
            }

            #endregion

            #region Properties
            /// <summary>
            /// The launch record this timer belongs to, read and written under the shared
            /// Lock_SetFor.
            /// </summary>
            public LaunchTimes SetFor
            {
                get
                {
                    lock (Lock_SetFor)
                    {
                        return _SetFor;
                    }
                }
                set
                {
                    lock (Lock_SetFor)
                    {
                        _SetFor = value;
                    }
                }
            }
            /// <summary>
            /// Mirrors Timer_Main.Enabled, which Start and Stop set.
            /// </summary>
            public bool Running
            {
                get
                {
                    lock (Lock_MainTimer)
                    {
                        return Timer_Main.Enabled;
                    }
                }
            }
            public bool AutoReset
            {
                get
                {
                    lock (Lock_MainTimer)
                    {
                        return Timer_Main.AutoReset;
                    }
                }
                set
                {
                    lock (Lock_MainTimer)
                    {
                        Timer_Main.AutoReset = value;
                    }
                }
            }
            /// <summary>
            /// Only SetIntervalAndStart sets this; System.Timers.Timer throws ArgumentException for
            /// an interval of zero or less.
            /// </summary>
            private double Interval
            {
                get
                {
                    lock (Lock_MainTimer)
                    {
                        return Timer_Main.Interval;
                    }
                }
                set
                {
                    lock (Lock_MainTimer)
                    {
                        Timer_Main.Interval = value;
                    }
                }
            }
            #endregion

            #region Methods
            /// <summary>
            /// Stops a running timer before changing the interval, then starts it again, so the
            /// countdown restarts in full. Example: 5000 fires 5 s after the call, however far the
            /// old countdown had run.
            /// </summary>
            public void SetIntervalAndStart(double interval)
            {
                if (Running)
                {
                    Stop();
                }
                Interval = interval;
                Start();
            }

            public void Start()
            {
                lock (Lock_MainTimer)
                {
                    Timer_Main.Enabled = true;
                }
            }

            public void Stop()
            {
                lock (Lock_MainTimer)
                {
                    Timer_Main.Enabled = false;
                }
            }
            #endregion
        }

        /// <summary>
        /// Add_My keeps _list in ascending order of slot 2, the time. Lock_List is static, so every
        /// list instance shares it.
        /// </summary>
        public class ListLaunchTimes
        {
            #region Definitions

            private static object Lock_List = new object();

            private List<LaunchTimes> _list = new List<LaunchTimes>();


            #endregion

            #region Methods
            /// <summary>
            /// Returns the smallest value of the given slot (0 device, 1 operation, 2 time) across
            /// all entries, or -1 for an empty list. Example: times 300, 100, 200 give 100.
            /// </summary>
            public long FindMin(int index)
            {
                lock (Lock_List)
                {
                    long min = long.MaxValue;
                    if (_list == null || _list.Count == 0)
                    {
                        return -1;
                    }

                    foreach (LaunchTimes l in _list)
                    {
                        if (l.OperIdent[index] < min)
                        {
                            min = l.OperIdent[index];
                        }

                    }
                    return min;
                }
            }
            #endregion

            #region Properties
            /// <summary>
            /// The getter returns the live list, so the lock covers only reading the reference, not
            /// later use of it. A list set here is not re-sorted.
            /// </summary>
            public List<LaunchTimes> List
            {
                get
                {
                    lock (Lock_List)
                    {
                        return _list;
                    }
                }
                set
                {
                    lock (Lock_List)
                    {
                        _list = value;
                    }
                }
            }
            public int Count
            {
                get
                {
                    lock (Lock_List)
                    {
                        return _list.Count;
                    }
                }
            }
            #endregion

            #region Constructors

            /// <summary>
            /// Inserts before the first entry with a strictly greater time, so equal times keep the
            /// order they were added in. Returns false when the item becomes the first entry,
            /// including into an empty list. Example: times [10, 20, 30]; adding 20 goes to index 2
            /// and returns true, adding 5 goes to index 0 and returns false.
            /// </summary>
            public bool Add_My(LaunchTimes item)
            {
                lock (Lock_List)
                {
                    if (_list.Count <= 0)
                    {
                        _list.Add(item);
                        return false;
                    }
                    int index = _list.FindIndex(p => p.OperIdent[2] > item.OperIdent[2]);
                    if (index < 0)
                    {
                        _list.Add(item);
                    }
                    else
                    {
                        _list.Insert(index, item);
                    }

                    SetTimerNext();
                    if (index == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }

                }

            }
            private void SetTimerNext()
            {
            }
            #endregion

            #region Prababenda
            /// <summary>
            /// Earliest scheduled time, or -1 when nothing is scheduled.
            /// </summary>
            public long GetNextDownloadTime()
            {
                return this.FindMin(2);
            }
            #endregion

            #region OperationTimer class stuff
            /// <summary>
            /// Returns every entry whose time is at or below the earliest time plus 10,000,000, then
            /// removes them from the list. Example: with times 1000 and 5,000,000 the bound is
            /// 10,001,000, so both are returned. Returns null when the list is empty.
            /// </summary>
            public List<LaunchTimes> GetNextTimes()
            {
                // FindMin takes Lock_List again on the same thread, which C# locks allow.
                lock (Lock_List)
                {
                    if (_list != null && _list.Count > 0)
                    {
                        long time = this.FindMin(2);
                        long treshold = 10000000;
                        List<LaunchTimes> NextTimes
                            = _list.FindAll(a => a.OperIdent[2] <= time + treshold);
                        // Uses the same bound as FindAll above, so the removed entries are exactly
                        // the ones returned.
                        RemoveAllByTime(time, treshold);
                        SetTimerNext();
                        return NextTimes;
                    }
                    return null;
                }

            }
            #endregion

            #region Sorting

            public void Clear()
            {
                lock (Lock_List)
                {
                    _list.Clear();
                }
            }

            /// <summary>
            /// Restores time order after the List setter or SortByOperID; Add_My's insertion
            /// assumes that order.
            /// </summary>
            public void SortByTime()
            {
                lock (Lock_List)
                {
                    if (_list != null)
                    {
                        _list.Sort((a, b) => a.OperIdent[2].CompareTo(b.OperIdent[2]));
                    }
                }
            }
            public void SortByOperID()
            {
                lock (Lock_List)
                {
                    if (_list != null)
                    {
                        _list.Sort((a, b) => a.OperIdent[1].CompareTo(b.OperIdent[1]));
                    }
                }
            }
            /// <summary>
            /// Removes every entry whose slot 1 equals OperID.
            /// </summary>
            public void RemoveByOperID(long OperID)
            {
                RemoveAll(a => a.OperIdent[1] == OperID);
            }
            /// <summary>
            /// Removes every entry whose slot 0 equals ID.
            /// </summary>
            public void RemoveByDeviceID(long ID)
            {
                RemoveAll(a => a.OperIdent[0] == ID);
            }
            /// <summary>
            /// Removes only entries whose time matches exactly.
            /// </summary>
            public void RemoveByTime(long Time)
            {
                RemoveAll(a => a.OperIdent[2] == Time);
            }
            public void RemoveAll(Predicate<LaunchTimes> p)
            {
                lock (Lock_List)
                {
                    if (_list != null)
                    {
                        _list.RemoveAll(p);
                    }
                }
            }
            /// <summary>
            /// Removes every entry with a time at or below Time + Treshold, including entries
            /// before Time.
            /// </summary>
            public void RemoveAllByTime(long Time, long Treshold)
            {
                RemoveAll(a => a.OperIdent[2] <= Time + Treshold);
            }
            #endregion
        }

        /// <summary>
        /// Slot 0 holds the device ID, slot 1 the operation ID and slot 2 the time. The list
        /// methods index these slots directly, so an array shorter than three throws
        /// IndexOutOfRangeException.
        /// </summary>
        public class LaunchTimes
        {
            #region Definitions

            static private object Lock_OperIdent = new object();




            private long[] _OperIdent;



            #endregion

            #region Properties

            public long[] OperIdent
            {
                get { return _OperIdent; }
                set { _OperIdent = value; }
            }
            #endregion

            #region Constructors

            /// <summary>
            /// Keeps the caller's array itself, so later changes to that array show up in this
            /// record.
            /// </summary>
            public LaunchTimes(long[] OperIdent)
            {
                _OperIdent = OperIdent;
            }
            /// <summary>
            /// Device ID is set to 0 for operations not tied to a device.
            /// </summary>
            public LaunchTimes(long OperID, long Time)
            {
                _OperIdent = new long[3];
                _OperIdent[0] = 0;
                _OperIdent[1] = OperID;
                _OperIdent[2] = Time;
            }
            public LaunchTimes(long DeviceID, long OperID, long Time)
            {
                _OperIdent = new long[3];
                _OperIdent[0] = DeviceID;
                _OperIdent[1] = OperID;
                _OperIdent[2] = Time;
            }
            #endregion

        }
    }
}
