/*
 * Parses and builds fixed-layout binary records from a measuring device: four archive record kinds
 * (trend, HDO, peak/valley wave samples and oscillograms) and a 512-byte Modbus master log, plus
 * replies for AT commands, the bootloader and a measurement configuration bitmask. The archive
 * parsers skip byte 0 and read big-endian fields, and the matching toByteArray methods write them
 * back in the same order. The four archive kinds with a static getRangeBase share one download
 * path: each answer message is split after a 19-byte status header into fixed-length records, one
 * object is built per record, and bad or empty records are counted on the DownloadRequest.
 * SmpATcommand keeps one zero-terminated byte buffer that each new command or reply overwrites in
 * place. SmpMsgCfgInt packs phase, harmonic and waveform flags plus a harmonic count into one
 * uint, built from an archive config.
 */
using System;
using System.Collections.Generic;
using log4net;
using DevExpress.Xpo;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;

namespace QUADETOR.Structures.SMP
{
  /// <summary>
  /// Decodes one 512-byte Modbus master log record into a start time plus a list of captured
  /// frames, each stamped with an absolute time.
  /// </summary>
  public class SMPArchiveModbusMaster : SmpArchiveBase
  {
    protected static readonly ILog log = LogManager.GetLogger(typeof(SmpArchivePqEventTrendArchive));

    /// <summary>
    /// One captured frame: its absolute time, an address byte and the raw frame bytes.
    /// </summary>
    public class cData
    {
      public DateTime Time;
      public byte AddrI;
      public byte[] data;

      /// <summary>
      /// Example: AddrI 3 and data {0x01, 0xAB} give the time, then "3", then "01 AB ", with a
      /// space after every byte.
      /// </summary>
      public override string ToString()
      {
        string s = "";
        foreach (byte b in data) { s += b.ToString("X2") + " "; }
        return Time.ToString() + " " + AddrI.ToString() + " " + s;
      }
    }

    public DateTime time;
    public SMPmmConfig con;

    /// <summary>
    /// Fixed record length that fromByteArray checks before it parses anything.
    /// </summary>
    public ushort getArcLen() { return 512; }
    /// <summary>
    /// Frames are kept in record order. fromByteArray appends and never clears, so parsing a second
    /// record into the same object extends this list.
    /// </summary>
    public List<cData> list = new List<cData>();


    public SMPArchiveModbusMaster ()
    {
    }

    public SMPArchiveModbusMaster(ByteArray baseArray, ByteArray structure, SMPmmConfig con) 
    {
      this.con = con;
      fromByteArray(structure);
    }

    public override void fromByteArray(ByteArray data) 
    {
      ByteArray.checkNullAndLength(data, "SMPArchiveModbusMaster", getArcLen());
      checkZeroAndCRC(data);
      // Byte 0 is skipped, and the 8-byte big-endian start time begins at offset 1.
      data.counter = 1;
      ulong ms = data.read_u64_BE();
      // A start time of all zero bits or all one bits stops the parse with
      // InvalidStructureException.
      if (ms == 0 || ms == ulong.MaxValue) { throw new Communication.InvalidStructureException("SMPArchiveModbusMaster", data); }
      DateTime t = Types.QUADETORTime.milisecondsToTime(ms);
      time = t;
      uint dms = 0;
      int a=0;

      // Each entry holds a 4-byte delta in ms, a 1-byte frame length a, then a frame bytes, then a
      // 1-byte address. The loop ends at a zero length or once the read position reaches 505.
      while(data.counter<505)
      {
      dms = data.read_u32_BE();
      a = data.read_u8();
      if (a == 0) { break; }
      cData CD = new cData();
      // Deltas add up on t, so each frame time is relative to the previous frame. Example: start T
      // with deltas 1000 and 250 gives T+1 s and T+1.25 s. The limit 7*24*3600*1000 is 604,800,000
      // ms, one week.
      if (dms < 7 * 24 * 3600 * 1000) // jenom 7 dní. Delší úseky nejsou připustné. Nebylo testováno, ale pokud by 65 s znamenalo 65000 sekund atd.
        {
        t = t.AddMilliseconds(dms);
      }
      else              // Pokud je rozdíl v miliosekundách neplatný. (7*24*3600*1000)
      {
         log.Error("ms is too high in ModbusMaster.fromByteArray:" + dms);
        // An out-of-range delta still produces an entry, placed 1 s after the previous one, so the
        // times keep increasing.
        t = t.AddSeconds(1); // ponese se posledních 1 sekundu
      }
      CD.Time=t;
      // The address byte comes after the frame bytes, so these two reads must stay in this order.
      CD.data = data.read_Bytes(a);
      CD.AddrI = data.read_u8();
      list.Add(CD);
      }
    }
  }

  /// <summary>
  /// Archiv zaznamů PQ trend
  /// </summary>
  [NonPersistent]
  public class SmpArchivePqEventTrendArchive : SmpArchiveBase
  {
    protected static readonly ILog log = LogManager.GetLogger(typeof(SmpArchivePqEventTrendArchive));

    /// <summary>
    /// A trend record covers a single instant, so the range starts and ends at StartTime.
    /// </summary>
    public override Types.DateRange GetDateRange()
    {
      return new Types.DateRange(StartTime, StartTime);
    }

    /// <summary>
    /// This is the longer of the two layouts; getRangeBase switches to 1220 when the answers hold
    /// records without a DataI block.
    /// </summary>
    public override ushort getArcLen() { return 2420; }

    private DateTime _TimeOfEvent;
    [NonPersistent]
    public DateTime TimeOfEventN { get { return _TimeOfEvent; } set { _TimeOfEvent = value; } }

    private DateTime _StartTime;
    [NonPersistent]
    public DateTime StartTime { get { return _StartTime; } set { _StartTime = value; } }

    private byte _Phase;
    [NonPersistent]
    public byte PhaseN { get { return _Phase; } set { _Phase = value; } }

    private byte[] _Data;
    [DbType("varbinary(max)")]
    public byte[] Data { get { return _Data; } set { _Data = value; } }

    private byte[] _DataI;
    [DbType("varbinary(max)")]
    public byte[] DataI { get { return _DataI; } set { _DataI = value; } }

    public SmpArchivePqEventTrendArchive()
    {
    }

    public SmpArchivePqEventTrendArchive(DevExpress.Xpo.Session session)
        : base(session)
    {
    }

    public SmpArchivePqEventTrendArchive(ByteArray baseStatus, ByteArray data, DevExpress.Xpo.Session session)
        : base(baseStatus, session)
    {
      fromByteArray(data);
    }

    public SmpArchivePqEventTrendArchive(ByteArray baseArray, ByteArray structure)
      : base(baseArray)
    {
      fromByteArray(structure);
    }

    /// <summary>
    /// Layout: byte 0, event time (8), start time (8), zero-based phase (1), 1200 bytes of Data,
    /// then a second 1200-byte block only in the 2420-byte form. That is 1+8+8+1+1200 = 1218 bytes,
    /// or 2418, each leaving 2 trailing bytes that are not read here.
    /// </summary>
    public override void fromByteArray(ByteArray data)
    {
      checkZeroAndCRC(data);
      data.counter = 1;
      TimeOfEventN = Types.QUADETORTime.milisecondsToTime(data.read_u64_BE());
      StartTime = Types.QUADETORTime.milisecondsToTime(data.read_u64_BE());
      // The device stores the phase zero-based, while PhaseN is one-based; toByteArray subtracts 1
      // again.
      PhaseN = (byte)(data.read_u8() + 1);
      Data = data.read_ByteArray(200 * 2 * 3).bytes;
      // Any buffer length other than 2420 is treated as the short form with no DataI.
      if (data.bytes.Length == 2420)
      {
        DataI = data.read_ByteArray(200 * 2 * 3).bytes;
      }
      else
      {
        DataI = null;
      }
    }

    public override ByteArray toByteArray()
    {
      // The buffer size mirrors the two layouts: 1220 bytes without DataI, 2420 with it.
      ByteArray ret = new ByteArray((DataI == null) ? (1220) : (2420));
      ret.counter = 0;
      ret.append_u8(0);
      ret.append_u64_BE(Types.QUADETORTime.timeToMiliseconds(TimeOfEventN));
      ret.append_u64_BE(Types.QUADETORTime.timeToMiliseconds(StartTime));
      ret.append_u8((byte)(PhaseN - 1));
      ret.append_ByteArray(Data);
      ret.append_ByteArray(DataI);
      ret.genCrc();
      return ret;
    }

    public static List<SmpArchiveBase> getRangeBase(List<MessageQuadetorLong> answers, DownloadRequest DR)
    {
      List<SmpArchiveBase> ret = new List<SmpArchiveBase>();
      ushort len = new SmpArchivePqEventTrendArchive().getArcLen();
      foreach (MessageQuadetorLong msg in answers)
      {
        try
        {
          // Messages shorter than 20 bytes cannot hold the 19-byte header plus data, so they are
          // skipped.
          if (msg.bytes.Length < 20) continue;
          // The payload is messageLength + 4 - 19 bytes. If it divides evenly by 1220, the short
          // layout is used: a payload of 2440 gives two 1220-byte records, while 2420 (2420 % 1220
          // = 1200) stays one long record. len is not reset, so once it is switched it stays 1220
          // for later messages.
          if (((msg.messageLength + 4 - 19) % 1220) == 0) len = 1220;
          // This status header is shared by every record of the message and goes to the base
          // constructor of each one.
          ByteArray statusBytes = msg.read_ByteArray(4, 19);
          // Moves the read position to the first record after the header.
          msg.counter = 19;
          // Integer division drops any trailing partial record.
          for (int i = 0; i < (msg.messageLength + 4 - 19) / len; i++)
          {
            // Parse errors surface here per record. i counts from zero within each message and is
            // added to archiveStartAddress for the log text.
            try { ret.Add(new SmpArchivePqEventTrendArchive(statusBytes, msg.read_ByteArray(len))); }
            catch (Communication.InvalidStructureException ex) { 
              // An exception whose message is "EMPTY" counts as an empty record rather than a bad
              // one.
              if (ex.Message != "EMPTY") {
                log.Error("invalid archive structure   Rec:[" + (DR.archiveStartAddress + i).ToString() + "]");
                log.Debug(ex);
                DR.BadRecords++;
              } else {
                DR.EmptyRecords++;
                log.Info("Empty region.  Rec:[" + (DR.archiveStartAddress + i).ToString() + "]");
              }
            }
          }
        }
        catch (Exception ex) { log.Debug(ex.Message); }
      }
      return ret;
    }

  }

  /// <summary>
  /// Archiv HDO
  /// </summary>
  [NonPersistent]
  public class SmpArchiveHDO : SmpArchiveBase
  {
    protected static readonly ILog log = LogManager.GetLogger(typeof(SmpArchivePqEventTrendArchive));

    [NonPersistent]
    public DateTime TimeN;
    [NonPersistent]
    public byte PhaseN;
    public ushort Max;
    public ushort Avr1;
    public ushort Min;
    public byte A;
    public byte B;
    public uint P;
    public byte Type;
    public ushort ULN;
    public ushort ULL;
    public float f;

    public override Types.DateRange GetDateRange()
    {
      // An HDO record is a single instant at TimeN.
      return new Types.DateRange(TimeN, TimeN);
    }

    public override ushort getArcLen() { return 93; /* 1 + 8 + 82 + 2; */ }

    public SmpArchiveHDO()
    {
    }

    public SmpArchiveHDO(DevExpress.Xpo.Session session) : base(session)
    {
    }

    public SmpArchiveHDO(ByteArray baseStatus, ByteArray data, DevExpress.Xpo.Session session)
        : base(baseStatus, session)
    {
      fromByteArray(data);
    }

    public SmpArchiveHDO(ByteArray baseArray, ByteArray structure)
      : base(baseArray)
    {
      fromByteArray(structure);
    }

    /// <summary>
    /// After byte 0 it decodes 30 bytes of fields, at offsets 1 to 30. The remaining 62 bytes of
    /// the 93-byte record are not decoded.
    /// </summary>
    public override void fromByteArray(ByteArray data)
    {
      ByteArray.checkNullAndLength(data, "SmpArchiveHDO", getArcLen());
      checkZeroAndCRC(data);
      data.counter = 1;
      TimeN = Types.QUADETORTime.milisecondsToTime(data.read_u64_BE());
      // The phase is kept exactly as stored, with no one-based shift as in the trend record.
      PhaseN = data.read_u8();
      Max = data.read_u16_BE();
      Avr1 = data.read_u16_BE();
      Min = data.read_u16_BE();
      A = data.read_u8();
      B = data.read_u8();
      P = data.read_u32_BE();
      Type = data.read_u8();
      ULN = data.read_u16_BE();
      ULL = data.read_u16_BE();
      f = data.read_float_BE();
    }

    public override ByteArray toByteArray()
    {
      ByteArray ret = new ByteArray(93);
      ret.counter = 0;
      ret.append_u8(0);
      ret.append_u64_BE(Types.QUADETORTime.timeToMiliseconds(TimeN)); // 1
      ret.append_u8(PhaseN);       // 9
      ret.append_u16_BE(Max);      // 10
      ret.append_u16_BE(Avr1);     // 12
      ret.append_u16_BE(Min);      // 14
      ret.append_u8(A);            // 16
      ret.append_u8(B);            // 17
      ret.append_u32_BE(P);        // 18
      ret.append_u8(Type);         // 22
      ret.append_u16_BE(ULN);      // 23
      ret.append_u16_BE(ULL);      // 25
      ret.append_float_BE(f);      // 27
      ret.genCrc();
      return ret;
    }

    /// <summary>
    /// Splits messages the same way as the trend archive, but with fixed 93-byte records. Example:
    /// a payload of 930 bytes yields 10 records.
    /// </summary>
    public static List<SmpArchiveBase> getRangeBase(List<MessageQuadetorLong> answers, DownloadRequest DR)
    {
      List<SmpArchiveBase> ret = new List<SmpArchiveBase>();
      ushort len = new SmpArchiveHDO().getArcLen();
      foreach (MessageQuadetorLong msg in answers)
      {
        try
        {
          if (msg.bytes.Length < 20) continue;
          ByteArray statusBytes = msg.read_ByteArray(4, 19);
          msg.counter = 19;
          for (int i = 0; i < (msg.messageLength + 4 - 19) / len; i++)
          {
            try { ret.Add(new SmpArchiveHDO(statusBytes, msg.read_ByteArray(len))); }
            catch (Communication.InvalidStructureException ex)
            {
              if (ex.Message != "EMPTY") {
                log.Error("invalid archive structure   Rec:[" + (DR.archiveStartAddress + i).ToString() + "]");
                log.Debug(ex);
                DR.BadRecords++;
                } else {
                DR.EmptyRecords++;
                log.Info("Empty region.  Rec:[" + (DR.archiveStartAddress + i).ToString() + "]");
              }
            }
          }
        }
        catch (Exception ex) { log.Debug(ex.Message); }
      }

      return ret;
    }

  }

  /// <summary>
  /// Archiv Peaks Valleys
  /// </summary>
  [NonPersistent]
  public class SmpArchiveVLNY : SmpArchiveBase
  {
    protected static readonly ILog log = LogManager.GetLogger(typeof(SmpArchivePqEventTrendArchive));

    /// <summary>
    /// id and pqs supply the channel count and the sample count. fromByteArray reads both, so they
    /// must be set before it runs, as the four-argument constructor does.
    /// </summary>
    public CIdentification id;

    [NonPersistent]
    SmpPqSettings pqs;
    [NonPersistent]
    public DateTime TimeN;
    [NonPersistent]
    public DateTime TimeE;
    [NonPersistent]
    public byte phase;
    public ushort freq;
    public byte[] VLNY;

    public override Types.DateRange GetDateRange()
    {
      // A peak/valley record is a single instant at TimeN.
      return new Types.DateRange(TimeN, TimeN);
    }

        /// <summary>
        /// This overload assumes 256 samples per channel, e.g. 256 × 10 + 20 = 2580. It does not
        /// follow the RawWaveSamples setting, so it may differ from the real record length.
        /// </summary>
        public override ushort getArcLen() { return (ushort)(256 * vln + 20); }

    /// <summary>
    /// Record length from the raw wave sample setting; one device type stores 8 channels, the others 10.
    /// </summary>
    public ushort getArcLen(SmpPqSettings pqs, CIdentification id)
    {
      // vln is reset to 10 on each call, so a device type seen earlier does not carry over.
      vln = 10;
      if (id != null)
      {
        this.id = id;
        // id must actually be a CIdentificationI, or the cast throws InvalidCastException.
        if (((CIdentificationI)id).isDeviceType(EDeviceType._1B90VHW))
        {
          vln = 8;
        }
      }
      // Example: RawWaveSamples 8 with 10 channels gives 256*10 = 2560 samples, and 2*2560+20 =
      // 5140 bytes. With 8 channels it gives 2048 samples and 4116 bytes.
      int wSamples = ((1 << pqs.RawWaveSamples) * vln);
      // The 20 header bytes are byte 0, two 8-byte times, the phase and a 2-byte frequency:
      // 1+8+8+1+2.
      return (ushort)((2 * wSamples) + 20);
    }

    /// <summary>
    /// Channel count, set as a side effect of getArcLen(pqs, id); fromByteArray depends on that
    /// call happening before it reads samples.
    /// </summary>
    public int vln=10;

    public SmpArchiveVLNY()
    {
    }

    public SmpArchiveVLNY(DevExpress.Xpo.Session session)
        : base(session)
    {
    }

    public SmpArchiveVLNY(ByteArray baseStatus, ByteArray data, 
      DevExpress.Xpo.Session session)
        : base(baseStatus, session)
    {
      fromByteArray(data);
    }

    public SmpArchiveVLNY(ByteArray baseArray, ByteArray structure, SmpPqSettings pqs, CIdentification id)
      : base(baseArray)
    {
      // Both are stored before parsing because fromByteArray reads them.
      this.pqs = pqs;
      this.id = id;
      fromByteArray(structure);
    }

    public override void fromByteArray(ByteArray data)
    {
      // This getArcLen call also sets vln, which the sample count below uses, so it must stay
      // ahead of that read.
      ByteArray.checkNullAndLength(data, "SmpArchiveVLNY", getArcLen(pqs, id));
      data.counter = 1;
      ulong ms = data.read_u64_BE();
      // A start time of all zero bits or all one bits is rejected as an invalid structure.
      if (ms == 0 || ms == ulong.MaxValue) { throw new Communication.InvalidStructureException("SmpArchiveVLNY", data); }
      TimeN = Types.QUADETORTime.milisecondsToTime(ms);
      TimeE = Types.QUADETORTime.milisecondsToTime(data.read_u64_BE());
      phase = data.read_u8();
      freq = data.read_u16_BE();
      // A frequency of 0xFFFF is replaced by the default value 5000.
      if (freq == 0xFFFF) freq = 5000;

      int wSamples = ((1 << pqs.RawWaveSamples) * vln);

      // Each sample is 2 bytes, copied raw without decoding.
      VLNY = data.read_Bytes(wSamples * 2);

    }

    public override ByteArray toByteArray()
    {
      ByteArray ret = new ByteArray(101);
      ret.counter = 0;
      ret.append_u8(0);
      ret.append_u64_BE(Types.QUADETORTime.timeToMiliseconds(TimeN));
      ret.append_u64_BE(Types.QUADETORTime.timeToMiliseconds(TimeE));
      return ret;
    }

    public static List<SmpArchiveBase> getRangeBase(List<MessageQuadetorLong> answers, DownloadRequest DR)
    {
      List<SmpArchiveBase> ret = new List<SmpArchiveBase>();
      // The length is computed once from the download settings and the device identity, and then
      // used for every message.
      ushort len = new SmpArchiveVLNY().getArcLen(DR.pqs, DR.devM.ident.Identifycation);
      foreach (MessageQuadetorLong msg in answers)
      {
        try
        {
          if (msg.bytes.Length < 20) continue;
          ByteArray statusBytes = msg.read_ByteArray(4, 19);
          msg.counter = 19;
          for (int i = 0; i < (msg.messageLength + 4 - 19) / len; i++)
          {
            // Each record gets the same pqs and id, so vln is recomputed for every record.
            try { ret.Add(new SmpArchiveVLNY(statusBytes, msg.read_ByteArray(len), DR.pqs, DR.devM.ident.Identifycation)); }
            catch (Communication.InvalidStructureException ex)
            {
              if (ex.Message != "EMPTY") {
                log.Error("invalid archive structure   Rec:[" + (DR.archiveStartAddress + i).ToString() + "]");
                log.Debug(ex);
                DR.BadRecords++;
                } else {
                DR.EmptyRecords++;
                log.Info("Empty region.  Rec:[" + (DR.archiveStartAddress + i).ToString() + "]");
              }
            }
          }
        }
        catch (Exception ex) { log.Debug(ex.Message); }
      }
      return ret;
    }
  }

  /// <summary>
  /// Záznam oscilogramu
  /// </summary>
  [NonPersistent]
  public class SmpArchivePqOscilogram : SmpArchiveBase
  {
    protected static readonly ILog log = LogManager.GetLogger(typeof(SmpArchivePqOscilogram));

    public override Types.DateRange GetDateRange()
    {
      // An oscillogram record is a single instant at StartTime.
      return new Types.DateRange(StartTime, StartTime);
    }

    /// <summary>
    /// This is the record length getRangeBase uses to split messages. fromByteArray itself takes
    /// the length from the buffer.
    /// </summary>
    public override ushort getArcLen() { return 540; }

    private DateTime _TimeOfEvent;
    [NonPersistent]
    public DateTime TimeOfEventN { get { return _TimeOfEvent; } set { _TimeOfEvent = value; } }

    private DateTime _StartTime;
    [NonPersistent]
    public DateTime StartTime { get { return _StartTime; } set { _StartTime = value; } }

    /// <summary>
    /// Stays 255 until a record is parsed.
    /// </summary>
    private byte _WaveIndex = 255;
    [NonPersistent]
    public byte WaveIndexN { get { return _WaveIndex; } set { _WaveIndex = value; } }

    private byte[] _Data;
    public byte[] Data { get { return _Data; } set { _Data = value; } }

    private float _CalU;
    public float CalU { get { return _CalU; } set { _CalU = value; } }

    private float _CalI;
    public float CalI { get { return _CalI; } set { _CalI = value; } }


    public SmpArchivePqOscilogram()
    {
    }

    public SmpArchivePqOscilogram(DevExpress.Xpo.Session session)
        : base(session)
    {
    }

    public SmpArchivePqOscilogram(ByteArray baseStatus, ByteArray data, DevExpress.Xpo.Session session)
        : base(baseStatus, session)
    {
      fromByteArray(data);
    }

    public SmpArchivePqOscilogram(ByteArray baseArray, ByteArray structure)
      : base(baseArray)
    {
      fromByteArray(structure);
    }

    /// <summary>
    /// The header is 1+8+8+1+4+4 = 26 bytes, and with 2 trailing bytes that makes 28. Data is
    /// everything in between, so a 540-byte record gives 512 data bytes; the 2 trailing bytes are
    /// not read.
    /// </summary>
    public override void fromByteArray(ByteArray data)
    {
      checkZeroAndCRC(data);
      data.counter = 1;
      TimeOfEventN = Types.QUADETORTime.milisecondsToTime(data.read_u64_BE());
      StartTime = Types.QUADETORTime.milisecondsToTime(data.read_u64_BE());
      WaveIndexN = data.read_u8();
      CalU = data.read_float_BE();
      CalI = data.read_float_BE();
      Data = data.read_ByteArray((ushort)(data.bytes.Length - 28)).bytes;
    }

    public override ByteArray toByteArray()
    {
      // The size is Data.Length + 28, the inverse of fromByteArray; 512 data bytes give 540.
      ByteArray ret = new ByteArray((ushort)(Data.Length + 28));
      ret.counter = 0;
      ret.append_u8(0);
      ret.append_u64_BE(Types.QUADETORTime.timeToMiliseconds(TimeOfEventN));
      ret.append_u64_BE(Types.QUADETORTime.timeToMiliseconds(StartTime));
      ret.append_u8(WaveIndexN);
      ret.append_float_BE(CalU);
      ret.append_float_BE(CalI);
      ret.append_ByteArray(Data);
      ret.genCrc();
      return ret;
    }

    /// <summary>
    /// Splits messages the same way as the other archives, but with 540-byte records.
    /// </summary>
    public static List<SmpArchiveBase> getRangeBase(List<MessageQuadetorLong> answers, DownloadRequest DR)
    {
      List<SmpArchiveBase> ret = new List<SmpArchiveBase>();
      ushort len = new SmpArchivePqOscilogram().getArcLen();
      foreach (MessageQuadetorLong msg in answers)
      {
        try
        {
          if (msg.bytes.Length < 20) continue;
          ByteArray statusBytes = msg.read_ByteArray(4, 19);
          msg.counter = 19;
          for (int i = 0; i < (msg.messageLength + 4 - 19) / len; i++)
          {
            try { ret.Add(new SmpArchivePqOscilogram(statusBytes, msg.read_ByteArray(len))); }
            catch (Communication.InvalidStructureException ex) { 
              if (ex.Message != "EMPTY") {
                log.Error("invalid archive structure   Rec:[" + (DR.archiveStartAddress + i).ToString() + "]");
                log.Debug(ex);
                DR.BadRecords++;
                } else {
                DR.EmptyRecords++;
                log.Info("Empty region.  Rec:[" + (DR.archiveStartAddress + i).ToString() + "]");
              }
            }
          }
        }
        catch (Exception ex) { log.Debug(ex.Message); }
      }
      return ret;
    }

  }


  /// <summary>
  /// AT příkaz.
  /// </summary>
  [NonPersistent]
  public class SmpATcommand : QuadetorStructure
  {
    /// <summary>
    /// A 1000-byte zero-terminated buffer shared by the command text and the reply, each
    /// overwriting it in place.
    /// </summary>
    public byte[] Data = new byte[1000];


    public SmpATcommand(ByteArray ba)
    {
      fromByteArray(ba);
    }

    public SmpATcommand(String s)
    {
      StringToATCommand(s);
    }

    /// <summary>
    /// Turns the bytes before the first zero into characters, one per byte. At the terminator it
    /// may drop the first line and then blocks the calling thread for 1 s. With no zero in the
    /// buffer, all 1000 bytes come back untrimmed and without the pause.
    /// </summary>
    public string GetString()
    {
      string ret = "";

      for (int i = 0; i < Data.Length; i++)
      {
        if (Data[i] == 0)
        {
          // Example: for "ATE\r\nOK\r\n" the newline is at 4 and the length is 9; since 4 < 6, the
          // result is "OK\r\n". A newline at position 0 or within the last 3 characters keeps the
          // whole text.
          int ind = ret.IndexOf('\n');
          if (ind != -1 && ind != 0 && ind < ret.Length - 3)
            ret=ret.Substring(ind+1);
          System.Threading.Thread.Sleep(1000);
          return ret;
        }
        else ret += (char)Data[i];
      }
      return ret;
    }

    /// <summary>
    /// Převede odpověď na pole stringů. Odděluje podle \n. Odstraňuje \r.
    /// </summary>
    /// <returns></returns>
    public string[] GetStrings()
    {
      // Same first-line trimming as GetString but without the pause. Example: "AT\r\nI/OK\r\n"
      // loses "AT", then its \r characters, and splits into ["I/OK"].
      string ret = "";

      for (int i = 0; i < Data.Length; i++)
      {
        if (Data[i] == 0)
        {
          int ind = ret.IndexOf('\n');
          if (ind != -1 && ind != 0 && ind < ret.Length - 3)
            ret = ret.Substring(ind + 1);
          ret = ret.Replace("\r", "");
          return ret.Split(new Char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
        else ret += (char)Data[i];
      }
      // With no terminator, the whole buffer is split and its \r characters are kept.
      return ret.Split(new Char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
    }
    /// <summary>
    /// Pokud je odpověď ve formátu "I/OK" pak true, jinak false
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public bool isOK(string[] s)
    {
      // Compares whole lines exactly and case-sensitively, so "I/OK " with a trailing space does
      // not match.
      if (s == null) return false;
      if (s.Length == 0) return false;
      for (int i = 0; i < s.Length; i++)
      {
        if (s[i] == "I/OK") return true;
      }
      return false;
    }
    /// <summary>
    /// Pokud je odpověď ve formátu "OK" pak true, jinak false
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public bool isOK2(string[] s)
    {
      if (s == null) return false;
      if (s.Length == 0) return false;
      for (int i = 0; i < s.Length; i++)
      {
        if (s[i] == "OK") return true;
      }
      return false;
    }


    /// <summary>
    /// Copies the low 8 bits of each char, then writes the zero terminator. Bytes after it from an
    /// earlier, longer command remain, but the readers stop at the zero. Returning this lets the
    /// result go straight into GetData.
    /// </summary>
    public SmpATcommand StringToATCommand(String s)
    {
      if (string.IsNullOrEmpty(s))
      {
        Data[0] = 0;
        return this;
      }
      for (int i = 0; i < s.Length; i++)
      {
        Data[i] = (byte)s[i];
      }
      Data[s.Length] = 0;
      return this;
    }

    public override void fromByteArray(ByteArray ba)
    {
      // Empty input is rejected. Otherwise bytes are copied from the current read position of ba
      // until a zero has been copied or bytes.Length bytes have been read.
      if (ba.bytes.Length == 0) { throw new Communication.InvalidStructureException(ClassInfo.FullName, ba); }
      for (int i = 0; i < ba.bytes.Length; i++)
      {
        Data[i] = ba.read_u8();
        if (Data[i] == 0) break;
      }
    }
    public override ByteArray toByteArray()
    {
      // Wraps the whole 1000-byte buffer, including any bytes after the terminator.
      return new ByteArray(Data);
    }
  }

  /// <summary>
  /// Zde je ulozeni informaci z WIFI PRO modemu
  /// </summary>
  [Serializable]
  [NonPersistent]
  public class SmpWifiATconfig : QuadetorStructure
  {
    public SmpWifiATconfig()
    {

    }

    /// <summary>
    /// This type has no byte form: both conversions throw NotSupportedException.
    /// </summary>
    public override void fromByteArray(ByteArray structure)
    {
      throw new NotSupportedException();
    }

    public override ByteArray toByteArray()
    {
      throw new NotSupportedException();
    }

    public static SmpWifiATconfig GetWifiATconfig(QUADETOR.Lib.DeviceManager devM)
    {
      SmpWifiATconfig WlatConf = new SmpWifiATconfig();
      // One command object is reused: each StringToATCommand call rewrites its buffer before
      // GetData sends it, so the calls must stay sequential and in this order.
      SmpATcommand AT = new SmpATcommand("///");

      devM.GetData<SmpATcommand>(AT.StringToATCommand("///"));
      devM.GetData<SmpATcommand>(AT.StringToATCommand("ATE\r"));
      devM.GetData<SmpATcommand>(AT.StringToATCommand("AT*AGSSID?\r"));
      devM.GetData<SmpATcommand>(AT.StringToATCommand("AT*AGSCAN?\r"));

      devM.GetData<SmpATcommand>(AT.StringToATCommand("AT*ANIP?\r"));
      devM.GetData<SmpATcommand>(AT.StringToATCommand("AT*ANDHCP?\r"));



      return WlatConf;
    }


  }

  /// <summary>
  /// Struktura na předání chybové informace při programování
  /// </summary>
  public class SmpBootloaderData : QuadetorStructure
  {
    public bool Chyba = false;
    public int KodChyby = 0;
    public int KodChyby2 = 0;


    public SmpBootloaderData(ByteArray ba)
    {
      fromByteArray(ba);
    }
    public override ByteArray toByteArray()
    {
      return null;   // Has no toByteArray.
    }
    /// <summary>
    /// Only replies of length 2 or 4 that start with 0x80 set Chyba. Example: 80 05 01 2C gives
    /// KodChyby 5 and KodChyby2 1*256+44 = 300. Other replies clear Chyba but leave both codes from
    /// the previous parse.
    /// </summary>
    public override void fromByteArray(ByteArray ba)
    {
      Chyba = false;

      ba.counter = 0;

      if ((ba.bytes.Length == 2) && (ba.bytes[0] == 0x80))
      {
        Chyba = true;
        KodChyby = ba.bytes[1];
        KodChyby2 = 0;
      }

      if ((ba.bytes.Length == 4) && (ba.bytes[0] == 0x80))
      {
        Chyba = true;
        KodChyby = ba.bytes[1];
        KodChyby2 = ba.bytes[2] * 256 + ba.bytes[3];
      }
    }
  }


  public class SmpBootloaderVersion : QuadetorStructure
  {
    public int BootloaderVersion = 0;
    public int info = 0;
    public int state = 0;
    /// <summary>
    /// Bootloader states reported in the last byte of the 4-byte reply, in the order the upgrade
    /// passes through them.
    /// </summary>
    public enum State
    {
      STATB_WAIT = 1,
      STATB_READY_FLASH = 2,
      STATB_SUCCESSFUL_LINK_WAIT = 3,
      WRONG_FILE = 4,
      BL2_WAIT_ALL_SLAVES = 5,
      BL2_CHECK_ALL_SLAVES = 6,
    }


    public SmpBootloaderVersion(ByteArray ba)
    {
      fromByteArray(ba);
    }
    public override ByteArray toByteArray()
    {
      return null;   // Has no toByteArray.
    }

    /// <summary>
    /// A 2-byte reply starting with 0x80 carries only the version. A 4-byte reply starting with
    /// 0x01 adds info and a State value; for example 01 03 00 02 gives version 3, info 0 and state
    /// 2 (STATB_READY_FLASH). state is not reset, so other replies keep the previous value.
    /// </summary>
    public override void fromByteArray(ByteArray ba)
    {
      ba.counter = 0;
      BootloaderVersion = 0;
      info = 0;
      if ((ba.bytes.Length == 2) && (ba.bytes[0] == 0x80))
      {
        BootloaderVersion = ba.bytes[1];
      }
      if ((ba.bytes.Length == 4) && (ba.bytes[0] == 0x01))
      {
        BootloaderVersion = ba.bytes[1];
        info = ba.bytes[2];
        state = ba.bytes[3];
      }
    }
  }

  /// <summary>
  /// Struktura pro změnu komunikační rychlosti.
  /// </summary>
  public class SmpBootloaderChangeSpeed : CMstructure
  {
    /// <summary>
    /// Baud rate to send; an object built from a ByteArray keeps 9600.
    /// </summary>
    private uint speed = 9600;

    public SmpBootloaderChangeSpeed(uint speed)
    {
      this.speed = speed;
    }

    public SmpBootloaderChangeSpeed(ByteArray ba)
    {
      fromByteArray(ba);
    }

    public override void fromByteArray(ByteArray ba)
    {

    }

    public override ByteArray toByteArray()
    {
      // Written big-endian, so 115200 becomes 00 01 C2 00.
      ByteArray ret = new ByteArray(4);
      ret.append_u32_BE(speed);
      return ret;
    }

    public override byte GetCMD()
    {
      return 255;
    }

    public override byte SetCMD()
    {
      return 82;
    }

    public override bool HasPin()
    {
      return true; // Nemá vliv!
    }
  }

  /// <summary>
  /// Typ pro uložení bitové masky typu měření a počtu harmonik
  /// </summary>
  [System.ComponentModel.TypeConverter(typeof(Types.SmpMsgCfgIntConverter))]
  [System.ComponentModel.Description("The actual data definition mask.\nExpand to see the actual value.")]
  public class SmpMsgCfgInt
  {
    /// <summary>
    /// Bit layout: bits 0-3 are the phases and bit 4 is actual data. Bits 5-9 flag harmonics and
    /// interharmonics, bit 10 is read by isOdd, and bits 11-16 hold the harmonic count minus one.
    /// Bit 18 is phasors, and bits 24-31 flag waveform samples per channel.
    /// </summary>
    public const uint Phase1 = 0x01;
    public const uint Phase2 = 0x02;
    public const uint Phase3 = 0x04;
    public const uint PhaseN = 0x08;
    public const uint ActualData = 0x10;
    public const uint HarmonicVoltage = 0x20;
    public const uint HarmonicCurrent = 0x40;
    public const uint HarmonicPhaseShift = 0x80;
    public const uint InterharmonicVoltage = 0x100;
    public const uint InterharmonicCurrent = 0x200;
    public const uint Phasors = 0x40000;
    public const uint WavesamplesU1 = (0x01 << 24);
    public const uint WavesamplesU2 = (0x01 << 25);
    public const uint WavesamplesU3 = (0x01 << 26);
    public const uint WavesamplesUN = (0x01 << 27);
    public const uint WavesamplesI1 = (0x01 << 28);
    public const uint WavesamplesI2 = (0x01 << 29);
    public const uint WavesamplesI3 = (0x01 << 30);
    public const uint WavesamplesIN = (0x01u << 31);
    private UInt32 _Value;

    public SmpMsgCfgInt()
    {
      _Value = 0;
    }

    public SmpMsgCfgInt(UInt32 value)
    {
      _Value = value;
    }

    /// <summary>
    /// Both operators return a new instance and leave their operands unchanged.
    /// </summary>
    public static SmpMsgCfgInt operator |(SmpMsgCfgInt a, SmpMsgCfgInt b)
    {
      SmpMsgCfgInt ret = new SmpMsgCfgInt(a.Value);
      ret.Value = ret.Value | b.Value;
      return ret;
    }

    public static SmpMsgCfgInt operator &(SmpMsgCfgInt a, SmpMsgCfgInt b)
    {
      SmpMsgCfgInt ret = new SmpMsgCfgInt(a.Value);
      ret.Value = ret.Value & b.Value;
      return ret;
    }

    /// <summary>
    /// Example: a value of 10 in bits 11-16 gives 11, and an empty field gives 1.
    /// </summary>
    public byte HarmonicCount { get { return (byte)(((_Value & 0x1F800) >> 11) + 1); } }

    public bool isActualData { get { return ((_Value & ActualData) != 0); } }
    /// <summary>
    /// n is zero-based: 0 to 2 are phases 1 to 3 and 3 is neutral; any other value returns false.
    /// </summary>
    public bool isPhase(byte n)
    {
      switch (n)
      {
        case 0: return ((_Value & Phase1) != 0);
        case 1: return ((_Value & Phase2) != 0);
        case 2: return ((_Value & Phase3) != 0);
        case 3: return ((_Value & PhaseN) != 0);
        default: return false;
      }
    }
    public bool isHarmonicVoltage { get { return ((_Value & HarmonicVoltage) != 0); } }
    public bool isHarmonicCurrent { get { return ((_Value & HarmonicCurrent) != 0); } }
    public bool isHarmonicPhaseShift { get { return ((_Value & HarmonicPhaseShift) != 0); } }
    public bool isInterharmonicVoltage { get { return ((_Value & InterharmonicVoltage) != 0); } }
    public bool isInterharmonicCurrent { get { return ((_Value & InterharmonicCurrent) != 0); } }
    public bool isOdd { get { return ((_Value & 0x400) != 0); } }

    public bool isPhasors { get { return ((_Value & Phasors) != 0); } }

    /// <summary>
    /// Channels 0-7 map to bits 24-31 in the order U1, U2, U3, UN, I1, I2, I3, IN.
    /// </summary>
    public bool isWavesamples(byte channel)
    {
      if (channel >= 8) return false;
      return ((_Value & (0x01 << (24 + channel))) != 0);
    }

    public uint Value
    {
      get { return _Value; }
      set { _Value = value; }
    }

    public ByteArray toByteArray()
    {
      ByteArray ret = new ByteArray(4);
      ret.append_u32_BE(0, _Value);
      return ret;
    }

    public static SmpMsgCfgInt FromArcConfig(SmpArcConfig cfg)
    {
      SmpMsgCfgInt ret = new SmpMsgCfgInt();
      // ORs every per-quantity mask so that any quantity enabled on a phase selects that phase.
      // Shifting harm and interharm right by 4 moves their current nibble onto the phase bits, so
      // harm 0x20 gives 0x02 and selects Phase2.
      int dd = cfg.D | cfg.flicker | cfg.harm | (cfg.harm >> 4) | (int)cfg.iL | cfg.interharm | (cfg.interharm >> 4) | cfg.iTHD | cfg.pwr | cfg.pwrfh | cfg.uLL | cfg.uLN | cfg.uTHD | cfg.VA | cfg.var | cfg.varfh;
      if ((dd & 0x01) != 0) ret.Value |= Phase1;
      if ((dd & 0x02) != 0) ret.Value |= Phase2;
      if ((dd & 0x04) != 0) ret.Value |= Phase3;
      if ((dd & 0x08) != 0) ret.Value |= PhaseN;
      // Actual data is always requested.
      ret.Value |= ActualData;
      if ((cfg.harm & 0x0F) != 0) ret.Value |= HarmonicVoltage;
      if ((cfg.harm & 0xF0) != 0)
      {
        ret.Value |= HarmonicCurrent;
        // Phase shift is only flagged when current harmonics are enabled.
        if ((cfg.harm_degree & 0x40) != 0) ret.Value |= HarmonicPhaseShift;
      }
      if ((cfg.interharm & 0x0F) != 0) ret.Value |= InterharmonicVoltage;
      if ((cfg.interharm & 0xF0) != 0) ret.Value |= InterharmonicCurrent;
      if ((cfg.harm_degree & 0x80) != 0) ret.Value |= 0x400;
      // The low 6 bits of harm_degree go into bits 11-16. Example: harm_degree 0x8A sets 0x400
      // from its 0x80 bit and adds 10 << 11 = 0x5000, so HarmonicCount reads 11.
      ret.Value |= ((cfg.harm_degree & 0x3Fu) << 11);
      if (cfg.unbalance != 0) { ret.Value |= SmpMsgCfgInt.Phasors; }
      return ret;

    }

  }
}
