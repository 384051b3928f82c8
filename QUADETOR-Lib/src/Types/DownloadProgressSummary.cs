/*
 * Tracks a multi-operation download. It counts completed operations against planned ones, derives
 * per-operation and remaining time from the clock, and records failing archive addresses in five
 * lists: bad CRC, bad structure, bad reply, store error and time-out. Addresses and intervals are
 * coalesced into runs by merging only with the last run of a list. Setting ErrorMessage also
 * raises two display flags, and setting OperationsCompleted stamps the time used for estimates.
 * ResetProgress starts a new count while keeping captions, flags and the manager reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUADETOR.Lib;

namespace QUADETOR.Types
{
    public class DownloadProgressSummary
    {
        public Boolean TT_Enabled = false;
        public Boolean ShowErrorMessage = false;

        public String Caption = "";
        public String AdditionText = "";
        private String _ErrorMessage = null;
        public Boolean SkipArchive = false;
        public Single TransferSpeed = 0;
        public Boolean StoreArchiveToDB = false;
        public Boolean WaitingToEnd = false;
        public Boolean Close = false;

        /// <summary>
        /// incomming parameters
        /// </summary>
        public DownloadManager dowM;

        private DateTime _startTime;
        private DateTime _lastOperationTime;
        private UInt32 _operationCount;
        private Int32 _operationsCompleted;
        /// <summary>
        /// Each list holds runs in the order they were added. Runs are only merged with the last
        /// entry, so non-adjacent or repeated addresses create separate runs.
        /// </summary>
        private List<ArchiveInterval> _BadCrcList;
        private List<ArchiveInterval> _BadStructure;
        private List<ArchiveInterval> _BadReplyList;
        private List<ArchiveInterval> _StoreErrorList;
        private List<ArchiveInterval> _TimeOutList;

        public DownloadProgressSummary(UInt32 operationCount)
            : this(operationCount, null)
        {
        }

        /// <summary>
        /// Estimates count from construction time. OperationsCompleted = 0 goes through its setter,
        /// which stamps lastOperationTime again.
        /// </summary>
        public DownloadProgressSummary(UInt32 operationCount, DownloadManager dowM)
        {
            this.dowM = dowM;
            _BadCrcList = new List<ArchiveInterval>();
            _BadStructure = new List<ArchiveInterval>();
            _BadReplyList = new List<ArchiveInterval>();
            _StoreErrorList = new List<ArchiveInterval>();
            _TimeOutList = new List<ArchiveInterval>();

            _startTime = _lastOperationTime = DateTime.Now;
            _operationCount = operationCount;
            OperationsCompleted = 0;
        }

        /// <summary>
        /// Clears the five lists and restarts the clock and counters with a new planned total.
        /// Caption, AdditionText, the error message, the flags and dowM keep their values.
        /// </summary>
        public void ResetProgress(UInt32 operationCount)
        {
            _BadCrcList = new List<ArchiveInterval>();
            _BadStructure = new List<ArchiveInterval>();
            _BadReplyList = new List<ArchiveInterval>();
            _StoreErrorList = new List<ArchiveInterval>();
            _TimeOutList = new List<ArchiveInterval>();

            _startTime = _lastOperationTime = DateTime.Now;
            _operationCount = operationCount;
            OperationsCompleted = 0;
        }

        /// <summary>
        /// Joins at most upperLimit runs with ', ' and appends ', ...' when more exist. Three runs
        /// with a limit of 2 give the first two runs then ', ...'; a limit of 0 with any run gives
        /// ', ...' alone.
        /// </summary>
        private static String intervalsToString(List<ArchiveInterval> list, Int32 upperLimit)
        {
            String outputString = "";
            for (Int32 i = 0; i < upperLimit && i < list.Count; i++)
            {
                if (i != 0)
                    outputString += ", ";
                outputString += list[i].ToString();
            }
            if (list.Count > upperLimit)
                outputString += ", ...";

            return outputString;
        }

        /// <summary>
        /// Adds one address to the last run when it sits just below that run's start or just above
        /// its stop; otherwise it starts a single-address run. Adding 10, 11, 12 gives one run
        /// 10–12. Then 5 opens a new run and 4 extends it to 4–5, while a later 11 makes a fresh
        /// 11–11 run.
        /// </summary>
        public static void AddLastAddress(List<ArchiveInterval> list, UInt32 address)
        {
            ArchiveInterval last = getLastInterval(list);

            if (last == null)
                list.Add(new ArchiveInterval(address, address));
            else
            {
                if (last.startAddress - 1 == address)
                {
                    last.startAddress = address;
                    return;
                }
                if (last.stopAddress + 1 == address)
                {
                    last.stopAddress = address;
                    return;
                }
                list.Add(new ArchiveInterval(address, address));
            }
        }

        /// <summary>
        /// Same merge rule for a whole interval: it joins the last run when it ends right before
        /// that run's start or begins right after its stop. Otherwise the passed object itself is
        /// appended, so a later merge changes the caller's instance.
        /// </summary>
        public static void AddLastInterval(List<ArchiveInterval> list, ArchiveInterval interval)
        {
            ArchiveInterval last = getLastInterval(list);

            if (last == null)
                list.Add(interval);
            else
            {
                if (last.startAddress - 1 == interval.stopAddress)
                {
                    last.startAddress = interval.startAddress;
                    return;
                }
                if (last.stopAddress + 1 == interval.startAddress)
                {
                    last.stopAddress = interval.stopAddress;
                    return;
                }
                list.Add(interval);
            }
        }

        /// <summary>
        /// Sums archiveCount over every run in all five lists in unsigned arithmetic, then casts
        /// the total to int.
        /// </summary>
        public Int32 TotalBadRec
        {
            get
            {
                UInt32 total = 0;

                for (Int32 i = 0; i < _BadCrcList.Count; i++)
                    total += _BadCrcList[i].archiveCount;
                for (Int32 i = 0; i < _BadStructure.Count; i++)
                    total += _BadStructure[i].archiveCount;
                for (Int32 i = 0; i < _BadReplyList.Count; i++)
                    total += _BadReplyList[i].archiveCount;
                for (Int32 i = 0; i < _StoreErrorList.Count; i++)
                    total += _StoreErrorList[i].archiveCount;
                for (Int32 i = 0; i < _TimeOutList.Count; i++)
                    total += _TimeOutList[i].archiveCount;

                return ((int)total);
            }
        }

        public Int32 TotalStoreErrors
        {
            get
            {
                UInt32 total = 0;

                for (Int32 i = 0; i < _StoreErrorList.Count; i++)
                    total += _StoreErrorList[i].archiveCount;

                return ((int)total);
            }
        }

        /// <summary>
        /// Null for a null or empty list, which makes the Add methods start a new run.
        /// </summary>
        public static ArchiveInterval getLastInterval(List<ArchiveInterval> list)
        {
            if (list == null)
                return null;

            if (list.Count < 1)
                return null;

            return list[list.Count - 1];
        }

        public String ErrorMessage
        {
            get
            {
                return _ErrorMessage;
            }
            // Any assignment, even null, turns on TT_Enabled and ShowErrorMessage; no member of
            // this class resets them.
            set
            {
                TT_Enabled = true;
                ShowErrorMessage = true;
                _ErrorMessage = value;
            }
        }

        public DateTime StartTime
        {
            get
            {
                return _startTime;
            }
        }
        public DateTime lastOperationTime
        {
            get
            {
                return _lastOperationTime;
            }
            set
            {
                _lastOperationTime = value;
            }
        }

        public UInt32 MissingOperations
        {
            get
            {
                return (UInt32)(OperationCount - OperationsCompleted);
            }
        }

        /// <summary>
        /// Average seconds per completed operation, measured from StartTime to the last completion
        /// rather than to now. It stays 0 until at least 2 s have passed or while nothing is done.
        /// For 10 operations completed 30 s after the start, it gives 3 s.
        /// </summary>
        public Double EstimatedTaskTime
        {
            get
            {
                if ((lastOperationTime - StartTime).TotalSeconds < 2 || _operationsCompleted == 0)
                    return 0;

                return (lastOperationTime - StartTime).TotalSeconds / _operationsCompleted;
            }
        }

        /// <summary>
        /// Now plus MissingOperations times EstimatedTaskTime, truncated to whole seconds. With 40
        /// missing at 3 s each it lies 120 s ahead, and while the estimate is 0 it equals now.
        /// </summary>
        public DateTime estimatedCompletionTime
        {
            get
            {
                return DateTime.Now + new TimeSpan(0, 0, (Int32)(MissingOperations * EstimatedTaskTime));
            }
        }

        public TimeSpan RemainingTime
        {
            get
            {
                // Same product as estimatedCompletionTime, without adding the current time.
                return new TimeSpan(0, 0, (Int32)(MissingOperations * EstimatedTaskTime));
            }
        }

        public UInt32 OperationCount
        {
            get
            {
                return _operationCount;
            }
            set
            {
                _operationCount = value;
            }
        }

        public Int32 OperationsCompleted
        {
            get
            {
                return _operationsCompleted;
            }
            set
            {
                // Every assignment, even of an unchanged count, refreshes lastOperationTime, so
                // the estimate window ends at the latest update.
                lastOperationTime = DateTime.Now;

                _operationsCompleted = value;
            }
        }

        public void AddBadCrc(UInt32 address)
        {
            AddLastAddress(_BadCrcList, address);
        }

        public String BadCrcToString(Int32 numberOfTokens)
        {
            return intervalsToString(_BadCrcList, numberOfTokens);
        }

        /// <summary>
        /// Counts runs, not addresses, so a single run 10–12 counts as 1; the other four counters
        /// work the same way, while TotalBadRec sums archiveCount instead.
        /// </summary>
        public Int32 BadCrcCounter
        {
            get
            {
                if (_BadCrcList == null)
                    return 0;

                return _BadCrcList.Count;
            }
        }

        public void AddBadStructure(UInt32 address)
        {
            AddLastAddress(_BadStructure, address);
        }

        public Int32 BadStructureCounter
        {
            get
            {
                if (_BadStructure == null)
                    return 0;

                return _BadStructure.Count;
            }
        }

        public String BadStructureToString(Int32 numberOfTokens)
        {
            return intervalsToString(_BadStructure, numberOfTokens);
        }

        public void AddBadReply(ArchiveInterval interval)
        {
            AddLastInterval(_BadReplyList, interval);
        }

        public String BadReplyToString(Int32 numberOfTokens)
        {
            return intervalsToString(_BadReplyList, numberOfTokens);
        }

        public Int32 BadReplyCounter
        {
            get
            {
                if (_BadReplyList == null)
                    return 0;

                return _BadReplyList.Count;
            }
        }

        public void AddStoreError(UInt32 address)
        {
            AddLastAddress(_StoreErrorList, address);
        }

        public String StoreErrorToString(Int32 numberOfTokens)
        {
            return intervalsToString(_StoreErrorList, numberOfTokens);
        }

        public Int32 StoreErrorCounter
        {
            get
            {
                if (_StoreErrorList == null)
                    return 0;

                return _StoreErrorList.Count;
            }
        }

        public void AddTimeOut(ArchiveInterval interval)
        {
            AddLastInterval(_TimeOutList, interval);
        }

        public String TimeOutToString(Int32 numberOfTokens)
        {
            return intervalsToString(_TimeOutList, numberOfTokens);
        }

        public Int32 TimeOutCounter
        {
            get
            {
                if (_TimeOutList == null)
                    return 0;

                return _TimeOutList.Count;
            }
        }
    }
}
