using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using QUADETOR.Lib;
using QUADETOR.Structures;

namespace ENVIS.Model
{
	/// <summary>Level of the object tree an operation on the database applies to (names of its stored procedures).</summary>
	public enum SmpMeasurePathObjectTypes
	{
		Object,
		Identity,
		Measure,
	}

	/// <summary>
	/// How the records of one archive download went: ranges of record addresses with the reason
	/// they ended with. Finish stores them as download info (DState) of the record, so a later
	/// download can leave out what is already there or known to be missing.
	/// </summary>
	public class DownloadStats
	{
		public class Status
		{
			public int From;
			public int To;
			public Reason reason;
			public DateTime TimeFrom;
			public DateTime TimeTo;
		}

		public readonly List<Status> status = new List<Status>();
		public SmpMeasNameDB Record;
		public byte Archive;
		public DateTime TimeOfRec_Start, TimeOfRec_Last;
		public int Rec_Start, Rec_Last, Rec_MAX;
		public bool ToDB;
		Session session;

		public DownloadStats(SmpMeasNameDB record, int archive, DateTime timeOfRecStart, DateTime timeOfRecLast, int recStart, int recLast, int recMax, Session session, bool toDB)
		{
			Record = record;
			Archive = (byte)archive;
			TimeOfRec_Start = timeOfRecStart;
			TimeOfRec_Last = timeOfRecLast;
			Rec_Start = recStart;
			Rec_Last = recLast;
			Rec_MAX = recMax;
			this.session = session;
			ToDB = toDB;
		}

		/// <summary>
		/// Turns the items the download marked (address, reason, time) into ranges of equal reason
		/// and stores them with the store's download info.
		/// </summary>
		public void Finish(UniversalConfigs.InfoDownload infoD, DownloadManager dm, UniDataStore ds)
		{
			if (infoD == null || infoD.list.Count == 0 || Record == null || ds == null)
				return;
			status.Clear();
			Status cur = null;
			foreach (var it in infoD.list.OrderBy(a => a.adr))
			{
				Reason r = (Reason)(byte)it.reason;
				if (cur != null && cur.reason == r && it.adr == cur.To + 1)
				{
					cur.To = it.adr;
					if (it.time > cur.TimeTo)
						cur.TimeTo = it.time;
					continue;
				}
				cur = new Status() { From = it.adr, To = it.adr, reason = r, TimeFrom = it.time, TimeTo = it.time };
				status.Add(cur);
			}
			var states = status.Select(a => new DState(session ?? Session.DefaultSession)
			{
				key = new DStateKey() { measName = Record, ArchID = Archive, Time = a.TimeFrom },
				endTime = a.TimeTo,
				reason = a.reason,
				info = ((ulong)(uint)a.From << 32) | (uint)a.To,
			}).ToList();
			ds.SaveDownloadInfo(states);
		}
	}
}
