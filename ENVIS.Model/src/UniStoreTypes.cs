using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;

namespace ENVIS.Model
{
	/// <summary>An object, a device (identify) or a record of the object tree.</summary>
	public interface IInstrumentList
	{
	}

	/// <summary>Status blob (description or data) kept once per content, found by its CRC.</summary>
	public class UniStatusBin : XPLiteObject
	{
		[Key(true)]
		public int Id;
		[Indexed]
		public uint CRC;
		public byte[] Data;

		public UniStatusBin() { }
		public UniStatusBin(Session session) : base(session) { }
		public UniStatusBin(byte[] Data, Session session) : base(session)
		{
			this.Data = Data;
			this.CRC = CRC32.CalcCRC32(Data);
		}
		public UniStatusBin(ByteArray BA, Session session) : base(session)
		{
			FromBA(BA);
		}
		public ByteArray ToByteArray()
		{
			ByteArray BA = new ByteArray(Data.Length + 8);
			BA.append_s32(Id);
			BA.append_u32(CRC);
			BA.append_ByteArray(Data);
			return BA;
		}
		public void FromBA(ByteArray ba)
		{
			Id = ba.read_s32();
			CRC = ba.read_u32();
			Data = ba.read_Bytes(ba.bytes.Length - 8);
		}
		public UniStatusBin Clone(Session s)
		{
			return new UniStatusBin(s) { Data = this.Data, CRC = this.CRC };
		}
	}

	/// <summary>Device status of a record from a time on (the status archive, 201).</summary>
	public class UniStatus : XPLiteObject
	{
		[Key]
		[Persistent]
		public UniConfigKey key;

		public UniStatusBin Description;
		public UniStatusBin Data;

		public UniStatus(Session session) : base(session) { }
		public UniStatus(SmpMeasNameDB record, DateTime Time, byte[] Description, byte[] Data, Session session) : base(session)
		{
			key = new UniConfigKey() { measName = record, Time = Time };
			this.Description = new UniStatusBin(Description, session);
			this.Data = new UniStatusBin(Data, session);
		}

		public ByteArray ToByteArray()
		{
			ByteArray ba = new ByteArray(20);
			ba.append_DateTime(key.Time);
			ba.append_s32(key.measName.Id);
			ba.append_s32(Description.Id);
			ba.append_s32(Data.Id);
			return ba;
		}
		public UniversalConfigs ToUniversalConfigs()
		{
			UniversalConfigs uc = new UniversalConfigs();
			uc.SetConfigDescription(new ByteArray(Description.Data));
			uc.SetConfigData(new ByteArray(Data.Data));
			return uc;
		}

		public class ComparerTime : IComparer<UniStatus>
		{
			public int Compare(UniStatus x, UniStatus y) => x.key.Time.CompareTo(y.key.Time);
		}
		public static ComparerTime comparerTime = new ComparerTime();

		public UniStatus Clone(Session s)
		{
			return new UniStatus(s)
			{
				key = this.key,
				Description = this.Description == null ? null : this.Description.Clone(s),
				Data = this.Data == null ? null : this.Data.Clone(s)
			};
		}
	}

	/// <summary>
	/// One download of a record's archive: its span and how it ended. In a data file each takes
	/// 25 bytes: start and end (big-endian), the reason and 8 bytes of detail.
	/// </summary>
	public class DState : XPLiteObject
	{
		[Key]
		[Persistent]
		public DStateKey key;
		public DateTime endTime;
		public Reason reason;
		public ulong info;

		public DState(Session session) : base(session) { }
		public DState(SmpMeasNameDB record, byte arch, ByteArray ba, Session s) : base(s)
		{
			ba.counter = 0;
			DateTime start = ba.read_DateTime_BE();
			DateTime end = ba.read_DateTime_BE();
			Init(record, arch, start, end, ba);
		}
		public DState(SmpMeasNameDB record, byte arch, DateTime start, DateTime end, ByteArray ba, Session s) : base(s)
		{
			ba.counter = 16;
			Init(record, arch, start, end, ba);
		}
		private void Init(SmpMeasNameDB record, byte arch, DateTime start, DateTime end, ByteArray ba)
		{
			key = new DStateKey() { measName = record, ArchID = arch, Time = start };
			endTime = end;
			reason = (Reason)ba.read_u8();
			info = ba.read_u64_BE();
		}

		public DateTime Time => key.Time;

		public void ToByteArray(ByteArray ba)
		{
			ba.append_DateTime_BE(key.Time);
			ba.append_DateTime_BE(endTime);
			ba.append_u8((byte)reason);
			ba.append_u64_BE(info);
		}

		public static string ToString(DState d) => d == null ? "" : d.reason.ToString();

		public class CompareByTime : IComparer<DState>
		{
			public static readonly CompareByTime Default = new CompareByTime();
			public int Compare(DState x, DState y) => x.key.Time.CompareTo(y.key.Time);
		}
	}

	public enum TicketStatus : byte
	{
		New = 0,
		Active = 1,
		Fixed = 2,
		Closed = 3,
		/// <summary>Filter value: any status.</summary>
		All = 255,
	}

	public enum TicketsOrderE
	{
		Default,
		Id,
		Title,
		CreateTime,
		EditTime,
		FromTime,
		Time,
	}

	/// <summary>Answer to a difference found while importing groups and users.</summary>
	public enum MsgTypeE
	{
		KeepOriginal,
		Change,
		CreateNew,
	}

	/// <summary>Asks the user how to resolve what differs between imported and stored groups.</summary>
	public interface MessagesImportI
	{
		MsgTypeE UserPasswordDiff(string login);
		MsgTypeE ConfigNameDiff(string oldName, string newName);
		MsgTypeE ConfigDataDiff(string name);
		MsgTypeE GroupNameDiff(string oldName, string newName);
		MsgTypeE GroupRoleDiff(string name);
		MsgTypeE GroupUserDiff(string name);
		MsgTypeE SubgroupDiff(string name);
		MsgTypeE GroupConfigDiff(string name);
		MsgTypeE GroupFilterDiff(string name);
		MsgTypeE GroupRecordDiff(string name);
	}

	/// <summary>Group tree of a data file with its configurations and users, for a background read.</summary>
	public class UniDataStoreGroupTreeArcBG
	{
		public List<UniDataStore.GroupInfo> root;
		public Dictionary<Guid, UniDataStore.GroupInfo> groupsI;
		public Dictionary<Guid, UniDataStore.CfgInfo> cfgsI;
		public Dictionary<Guid, UniDataStore.User> usersI;
	}

	/// <summary>Archive numbers of the SMP-family devices, as the record builders switch on them.</summary>
	public static class ArchiveTypeT
	{
		public const byte Main = (byte)QUADETOR.Structures.SMP.SmpArchiveTypes.Main;
		public const byte SmProfile = (byte)QUADETOR.Structures.SMP.SmpArchiveTypes.Sprof;
		public const byte CumProfile = (byte)QUADETOR.Structures.SMP.SmpArchiveTypes.Mprof;
		public const byte Log = (byte)QUADETOR.Structures.SMP.SmpArchiveTypes.Log;
		public const byte Pq = (byte)QUADETOR.Structures.SMP.SmpArchiveTypes.PQMain;
		public const byte PqEvent = (byte)QUADETOR.Structures.SMP.SmpArchiveTypes.PQEvent;
		public const byte Jaltaro = (byte)QUADETOR.Structures.SMP.SmpArchiveTypes.Jaltaro;
		public const byte Pmax = (byte)QUADETOR.Structures.SMP.SmpArchiveTypes.Pmax;
		public const byte PqOscilogram = (byte)QUADETOR.Structures.SMP.SmpArchiveTypes.PQOscilograms;
		public const byte PqEventTrendArchive = (byte)QUADETOR.Structures.SMP.SmpArchiveTypes.PQEventTrends;
		public const byte HDO = (byte)QUADETOR.Structures.SMP.SmpArchiveTypes.HDO;
		public const byte Raw = (byte)QUADETOR.Structures.SMP.SmpArchiveTypes.RawData;
	}

	/// <summary>Archives a group lists by number.</summary>
	public static class ArchiveIDX
	{
		/// <summary>Archive numbers 0..19 a filter of all archives covers.</summary>
		public const int ArchCount = 20;
	}

	/// <summary>Text of a ticket or comment as lists show it.</summary>
	public interface IGetString
	{
		string ToString();
	}
}
