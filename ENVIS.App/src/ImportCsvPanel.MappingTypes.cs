/*
 * Models how columns of an imported CSV export map onto archive quantities, stores those mappings,
 * and turns cell text into typed field values. An Editor resolves its group, subgroup and quantity
 * from a choice or from typed text, matching case-insensitively against lookup tables.
 * ConvertTables, CTable and CCell store the chosen mappings per header signature in an XML file
 * through one shared XmlSerializer: load with LoadFromFile, call Prepare to drop invalid entries
 * and sort, then use FindTable and AddTables to look up and merge. The SetValue subclasses parse
 * one cell with a culture, scale it by a prefix multiplier and write it into a record field;
 * SetDelegate must be called before Set.
 */
namespace ENVIS.App
{
  using QUADETOR;

  using System;
  using System.IO;
  using System.Text;
  using System.Linq;
  using System.Collections;
  using System.Resources;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Globalization;
  using System.Xml.Serialization;
  using System.Windows.Forms;

  using DevExpress;
  using DevExpress.XtraEditors;
  using DevExpress.XtraGrid;
  using DevExpress.XtraNavBar;
  using DevExpress.XtraGrid.Columns;
  using DevExpress.XtraBars;
  using DevExpress.Utils;
  using DevExpress.Utils.Menu;
  using DevExpress.XtraEditors.Repository;
  using DevExpress.XtraNavBar.ViewInfo;
  using DevExpress.XtraWizard;
  using System.Text.RegularExpressions;

  using log4net;
  using Meziantou.Framework.Win32;

  using ENVIS.DAL;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.ButtonPanel;
  using ENVIS.Model;
  using ENVIS.Facade;
  using QUADETOR.Types;
  using DevExpress.XtraGrid.Views.Grid;
  using DevExpress.XtraEditors.Serializing;
  using System.Runtime.CompilerServices;
  using DevExpress.XtraEditors.ViewInfo;

  public partial class ImportCsvPanel : DevExpress.XtraEditors.XtraUserControl
  {
    /// <summary>
    /// Shared logger; LoadFromFile reports deserialization failures here instead of throwing.
    /// </summary>
    protected static readonly ILog log = LogManager.GetLogger(typeof(ImportCsvPanel));

    // Расположение xml с настройками разбора *.csv файлов
    private static string xmlFilename = System.IO.Path.GetDirectoryName(Application.LocalUserAppDataPath) + @"\ImportTable.xml";

    /// <summary>
    /// One parsed CSV line; Columns keeps the array reference given to the constructor.
    /// </summary>
    public class Row
    {
      public int Typ;
      public string[] Columns;

      /// <summary>
      /// Only Columns is set, so Typ stays 0 until assigned elsewhere.
      /// </summary>
      public Row(string[] Columns) => this.Columns = Columns;
    }

    // Описывает способ конвертации одного значения/ячейки
    public class Editor
    {
      public ArchDescriptionDB Arch;
      public Group Group;
      public SG SubGroup;
      public string Name;
      public string Translation;
      public string Unit;
      public string Prefix;
      /// <summary>
      /// Backing field of DataType; writing it directly skips the recomputation of format.
      /// </summary>
      public string DataTypeF;
      /// <summary>
      /// Derived from DataType by SetDateTimeValue.GetFormat each time the DataType property is
      /// assigned.
      /// </summary>
      public string format;
      /// <summary>
      /// Unit of the matched known quantity; SetQuant sets it to null when typed text matches no
      /// quantity, while Unit keeps its last value.
      /// </summary>
      public string defUnit;
      public bool OK = true;

      /// <summary>
      /// Starts with a nameless group with no subgroups and a nameless subgroup with no quantities,
      /// so later lookups fall through to new named objects; prefix "×1" gives multiplier 1 in
      /// GetMul because its first character matches no case.
      /// </summary>
      public Editor(ArchDescriptionDB Arch, string DataType)
      {
        this.Arch = Arch;
        Group = new Group(null);
        SubGroup = new SG(null, DataType);
        this.DataType = DataType;
        Prefix = "×1";
      }

      /// <summary>
      /// Setting the type also refreshes format, keeping the two in step.
      /// </summary>
      public string DataType
      {
        set
        {
          DataTypeF = value;
          format = SetDateTimeValue.GetFormat(value);
        }
        get
        {
          return DataTypeF;
        }
      }

      /// <summary>
      /// Accepts either a Group object or text; text is looked up among the groups of this editor's
      /// archive number by lowercase translation, then English translation, then name, and an
      /// unknown text becomes a new Group with no subgroups. When obj is not a Group, GroupsD must
      /// contain Arch.ArchNum, since the dictionary indexer throws on a missing key.
      /// </summary>
      public void SetGroup(object obj, Dictionary<byte, Group[]> GroupsD, bool setSG)
      {
        // Reference comparison, so passing text equal to the current group's name still runs the
        // lookup.
        if (Group == obj)
        {
          return;
        }
        if (obj is Group)
        {
          Group = obj as Group;
        }
        else
        {
          Group[] gs = GroupsD[Arch.ArchNum];
          // A non-string, non-Group obj becomes null here and then matches only a group whose
          // lowercase keys are null, otherwise a new nameless group.
          string str = obj as string;
          string l = str?.ToLower();

          Group = gs.FirstOrDefault(g => g.lTranslation == l)
            ?? gs.FirstOrDefault(g => g.lTranslationEN == l)
            ?? gs.FirstOrDefault(g => g.lName == l)
            ?? new Group(str);
        }

        if (setSG is true)
        {
          // Keeps the current subgroup name when it is non-empty, otherwise takes the new group's
          // first subgroup; if the group has none, the current (possibly empty) name is passed.
          // Text is resolved again inside the new group, so an old subgroup "Voltage" attaches to
          // a new group's subgroup "voltage" case-insensitively.
          SetSubGroup(!string.IsNullOrEmpty(SubGroup.Name) || Group.SubGroups.Length == 0 ? SubGroup.Name : Group.SubGroups[0], true);
        }
      }

      /// <summary>
      /// Same resolution as SetGroup but searched in Group.SubGroups, so the group must already be
      /// set; unknown text yields a new SG with no quantities.
      /// </summary>
      public void SetSubGroup(object obj, bool setQuant)
      {
        if (SubGroup == obj)
        {
          return;
        }
        if (obj is SG)
        {
          SubGroup = obj as SG;
        }
        else
        {
          string str = obj as string;
          string l = str?.ToLower();

          SubGroup = Group.SubGroups.FirstOrDefault(sg => sg.lTranslation == l)
            ?? Group.SubGroups.FirstOrDefault(sg => sg.lTranslationEN == l)
            ?? Group.SubGroups.FirstOrDefault(sg => sg.lName == l)
            ?? new SG(str);
        }

        if (setQuant is true)
        {
          // Keeps the current quantity name when non-empty, else takes the subgroup's first
          // quantity; the name is then matched again inside the new subgroup.
          SetQuant(!string.IsNullOrEmpty(Name) || SubGroup.Quants.Count == 0 ? Name : SubGroup.Quants[0]);
        }
      }

      /// <summary>
      /// A Quant object is copied in without checks. Text returns early when it equals Name exactly
      /// (case-sensitive), then runs three full passes, translation, English translation and name,
      /// so a translation match on one quantity wins over a name match on another. No match sets
      /// Name and Translation to the text and clears defUnit, leaving Unit and DataType unchanged.
      /// </summary>
      public void SetQuant(object obj)
      {
        if (obj is Quant q)
        {
          Name = q.Name;
          Translation = q.Translation;
          defUnit = q.Unit;
          Unit = q.Unit;
          DataType = q.DataType;
        }
        else
        {
          string str = obj as string;
          if (Name == str)
          {
            return;
          }
          string l = str?.ToLower();
          foreach (Quant q2 in SubGroup.Quants)
          {
            if (q2.lTranslation == l)
            {
              Name = q2.Name;
              Translation = q2.Translation;
              defUnit = q2.Unit;
              Unit = q2.Unit;
              DataType = q2.DataType;
              return;
            }
          }
          foreach (Quant q3 in SubGroup.Quants)
          {
            if (q3.lTranslationEN == l)
            {
              Name = q3.Name;
              Translation = q3.Translation;
              defUnit = q3.Unit;
              Unit = q3.Unit;
              DataType = q3.DataType;
              return;
            }
          }
          foreach (Quant q4 in SubGroup.Quants)
          {
            if (q4.lName == l)
            {
              Name = q4.Name;
              Translation = q4.Translation;
              defUnit = q4.Unit;
              Unit = q4.Unit;
              DataType = q4.DataType;
              return;
            }
          }
          Name = str;
          Translation = str;
          defUnit = null;
        }
      }

      /// <summary>
      /// Overload taking an Editor; it compares archive number, group and subgroup names, quantity
      /// name, prefix and raw data type, ignoring Unit, Translation and OK, and object.Equals is
      /// unaffected.
      /// </summary>
      public bool Equals(Editor e) =>
                  Arch.ArchNum == e.Arch.ArchNum && Group.Name == e.Group.Name && SubGroup.Name == e.SubGroup.Name && Name == e.Name && Prefix == e.Prefix && DataTypeF == e.DataTypeF;
    }

    /// <summary>
    /// Lookup node for SetGroup; as constructed all three lowercase keys equal the lowered Name, so
    /// each lookup pass checks the same text unless the fields are changed afterwards.
    /// </summary>
    public class Group
    {
      public string Name, Translation, lName, lTranslationEN, lTranslation;
      /// <summary>
      /// An empty array when the constructor receives no subgroups, which SetGroup checks through
      /// Length.
      /// </summary>
      public SG[] SubGroups;

      public Group(string Name, params SG[] SubGroups)
      {
        this.Name = Name;
        Translation = Name;
        string l = Name?.ToLower();
        lName = l;
        lTranslation = l;
        lTranslationEN = l;
        this.SubGroups = SubGroups;
      }

      /// <summary>
      /// Shows the translation, or an empty string when it is null.
      /// </summary>
      public override string ToString()
      {
        return (Translation) ?? "";
      }
    }

    /// <summary>
    /// Subgroup lookup node holding its quantities; the lowercase keys are built the same way as in
    /// Group.
    /// </summary>
    public class SG
    {
      public string Name, Translation, lName, lTranslationEN, lTranslation;
      public List<Quant> Quants;

      public SG(string Name)
      {
        this.Name = Name;
        Translation = Name;
        string l = Name?.ToLower();
        lName = l;
        lTranslation = l;
        lTranslationEN = l;
        // Always a list, even for a null name, so SetQuant can iterate without a null check.
        Quants = [];
      }

      /// <summary>
      /// Quants is read as name, unit pairs sharing one DataType, so an even count is expected;
      /// ("U", "V", "I", "A") adds U [V] and I [A].
      /// </summary>
      public SG(string Name, string DataType, params string[] Quants)
        : this(Name)
      {
        for (int c = Quants.Length, index = 0; index < c; index += 2)
        {
          this.Quants.Add(new Quant(Quants[index + 0], Quants[index + 1], DataType));
        }
      }

      /// <summary>
      /// Generates numbered quantities; From 1, To 3, QName "H", unit "%" adds H1, H2 and H3, each
      /// in "%". From greater than To adds none.
      /// </summary>
      public SG(string Name, string DataType, int From, int To, string QName, string unit)
        : this(Name)
      {
        for (int i = From; i <= To; i++)
        {
          Quants.Add(new Quant(QName + i.ToString(), unit, DataType));
        }
      }

      public override string ToString()
      {
        return (Translation) ?? "";
      }
    }

    /// <summary>
    /// Leaf lookup entry carrying the unit and data type that SetQuant copies into an Editor.
    /// </summary>
    public class Quant
    {
      public string Name, Translation, lName, lTranslationEN, lTranslation, Unit, DataType;

      public Quant(string Name, string Unit, string DataType)
      {
        this.Name = Name;
        Translation = Name;
        string l = Name?.ToLower();
        lName = l;
        lTranslation = l;
        lTranslationEN = l;
        this.Unit = Unit;
        this.DataType = DataType;
      }

      public override string ToString()
      {
        return (Translation) ?? "";
      }
    }

    #region for convert tables

    // Вспомогательный класс
    private class Encod {
      /// <summary>
      /// Wraps EncodingInfo so a list control shows "DisplayName / Name".
      /// </summary>
      public EncodingInfo Encoding;

      public Encod(EncodingInfo Encoding) {
        this.Encoding = Encoding;
      }

      public override string ToString() =>
           Encoding.DisplayName + " / " + Encoding.Name.ToString();
    }

    // Описывает один вариант устройства (выгрузки из этого устройства)
    public class ConvertTables
    {
      public List<CTable> Tables;
      /// <summary>
      /// One serializer shared by every load and save, built for the ConvertTables type.
      /// </summary>
      public static XmlSerializer formatter = new XmlSerializer(typeof(ConvertTables));

      /// <summary>
      /// Copies the given tables into a new list, so the caller's array is not held.
      /// </summary>
      public ConvertTables(params CTable[] Tables)
      {
        this.Tables = new List<CTable>(Tables);
      }

      /// <summary>
      /// Parameterless constructor, required by XmlSerializer when it deserializes.
      /// </summary>
      public ConvertTables()
      {
        Tables = [];
      }

      /// <summary>
      /// FileMode.Create overwrites an existing file; unlike loading, errors here propagate to the
      /// caller.
      /// </summary>
      public void SaveToFile(string file)
      {
        using (FileStream fs = new FileStream(file, FileMode.Create))
        {
          formatter.Serialize(fs, this);
        }
      }

      /// <summary>
      /// Returns null when the file is absent or on any read or parse error, which is logged. The
      /// result is not prepared, so call Prepare before FindTable or AddTables.
      /// </summary>
      public static ConvertTables LoadFromFile(string file)
      {
        try
        {
          if (!File.Exists(file))
          {
            return null;
          }
          using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
          {
            return formatter.Deserialize(fs) as ConvertTables;
          }
        }
        catch (Exception e)
        {
          log.Error(e);
          return null;
        }
      }

      // Из разобранных данных находит правильную таблицу по заголовку 
      public CTable FindTable(int[] headers)
      {
        // Linear search for the first table whose Headers match the input element by element, in
        // order and at equal length; {3, 7} matches a stored {3, 7} but not {7, 3}. Returns null
        // if none matches.
        int[] h;
        int hlen = headers.Length;
        int tc = Tables.Count;
        int T = 0;

        while (true)
        {
          if (T >= tc)
          {
            return null;
          }
          CTable t = Tables[T++];
          h = t.Headers;
          // Tables of another length are skipped before comparing elements.
          if (h.Length != hlen)
          {
            continue;
          }
          int i = 0;
          while (true)
          {
            if (i == hlen)
            {
              return t;
            }
            if (h[i] != headers[i])
            {
              break;
            }
            i++;
          }
        }
      }

      // Подготовить к внедрению
      public void Prepare()
      {
        // Makes the loaded data usable: a null list becomes empty, tables that are null or have no
        // headers are removed, each remaining table is prepared, and the list is sorted by header
        // count, longest first.
        if (Tables == null)
        {
          Tables = [];
          return;
        }
        var tc = Tables.Count;
        for (var t = 0; t < tc; t++)
        {
          CTable table = Tables[t];
          if (table == null || table.Headers == null || table.Headers.Length == 0)
          {
            Tables.RemoveAt(t);
            tc--;
            // Stepping back keeps the loop on the element that moved into the removed slot.
            t--;
            continue;
          }
          table.Prepare();
        }
        Tables.Sort(CTable.comparerHeaderLen);
      }

      /// <summary>
      /// Merges another set into this one: a table with a new header signature is added as the same
      /// object, not a copy, and a matching table absorbs the incoming cells and time formats,
      /// which marks those incoming cell objects as New.
      /// </summary>
      public void AddTables(ConvertTables ct)
      {
        if (ct == null || ct.Tables == null) { return; }
        CTable t;
        foreach (CTable c in ct.Tables)
        {
          t = FindTable(c.Headers);
          if (t == null)
          {
            Tables.Add(c);
          }
          else
          {
            t.AddCells(c.Cells);
            t.AddTimeFormats(c.TimeFormats);
          }
        }
      }

      /// <summary>
      /// Deep copy down to tables; a null table entry stays null, and each table clones its own
      /// arrays.
      /// </summary>
      public ConvertTables Clone()
      {
        ConvertTables clone = new ConvertTables();
        if (Tables == null)
        {
          return clone;
        }
        var len = Tables.Count;
        clone.Tables = new List<CTable>(len);
        foreach (CTable item in Tables)
        {
          clone.Tables.Add(item == null ? null : item.Clone());
        }
        return clone;
      }

      // Для отладки
      internal string GetCSCode()
      {
        // Builds C# source text of a constructor call that rebuilds these tables, for debugging
        // output.
        if (Tables == null) { return "            null;"; }
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("            new ConvertTables(");
        int tc = Tables.Count;
        if (tc > 0)
        {
          Tables[0].GetCSCode(sb);
          for (int t = 1; t < tc; t++)
          {
            sb.AppendLine(",");
            Tables[t].GetCSCode(sb);
          }
        }
        sb.AppendLine();
        sb.Append("            );");
        return sb.ToString();
      }
    }

    // Описывает преобразование данных в таблице различных выгрузках однного варианта устройства (одной таблицы разных выгрузок)
    public class CTable
    {
      /// <summary>
      /// Header signature that identifies this table; FindTable compares it element by element.
      /// </summary>
      public int[] Headers;
      public string[] TimeFormats;
      public List<CCell> Cells;

      public CTable(int[] Headers, string[] TimeFormats, params CCell[] Cells)
      {
        this.Headers = Headers;
        this.TimeFormats = TimeFormats;
        this.Cells = new List<CCell>(Cells);
      }

      /// <summary>
      /// Used by XmlSerializer; fields stay null until set or filled in by Prepare.
      /// </summary>
      public CTable()
      {
      }

      /// <summary>
      /// Merges new cells so that a new cell replaces an existing one with the same source values.
      /// Incoming cells are flagged New, everything is sorted by source values with New cells first
      /// on ties, and only the first cell of each run of equal sources is kept. For example, an old
      /// {"A","B"} → Voltage and a new {"A","B"} → Current sort new-first, so Current survives.
      /// Headers needs at least one element, and each cell needs at least Headers.Length sources.
      /// </summary>
      public void AddCells(List<CCell> NCells)
      {
        if (NCells == null || NCells.Count == 0) { return; }
        foreach (CCell cell in NCells)
        {
          cell.New = true;
        }
        if (Cells == null) { Cells = []; }
        Cells.AddRange(NCells);
        Cells.Sort(CCell.comparerSRC);
        List<CCell> clean = [];
        int hLen = Headers.Length;
        string[] old = new string[hLen];
        // A marker string here, with every other slot null, makes the first cell compare unequal
        // at position 0 unless its first source is that same marker.
        old[0] = "☠ ☠ ☠ XXX";
        foreach (CCell cell in Cells)
        {
          string[] strs = cell.SRCCells;
          for (int j = 0; j < hLen; j++)
          {
            if (strs[j] != old[j])
            {
              // Kept cells lose the New flag, so it only lives during the merge.
              cell.New = false;
              old = cell.SRCCells;
              clean.Add(cell);
              break;
            }
          }
        }
        Cells = clean;
      }

      /// <summary>
      /// Appends formats not yet present and keeps the existing order; TimeFormats must be
      /// non-null, because the List constructor throws on null, and Prepare guarantees it is
      /// non-null.
      /// </summary>
      public void AddTimeFormats(string[] Times)
      {
        if (Times == null || Times.Length == 0) { return; }
        List<string> clean = new List<string>(TimeFormats);
        foreach (var item in Times)
        {
          if (clean.Contains(item) == false)
          {
            clean.Add(item);
          }
        }
        TimeFormats = clean.ToArray();
      }

      /// <summary>
      /// Replaces null formats and cells with empty collections, drops null cells and those Fix
      /// rejects, then sorts by source values so AddCells can find runs of duplicates. Headers must
      /// be non-null, which ConvertTables.Prepare ensures.
      /// </summary>
      public void Prepare()
      {
        if (TimeFormats == null)
        {
          TimeFormats = new string[0];
        }
        if (Cells == null)
        {
          Cells = [];
          return;
        }
        int hLen = Headers.Length;
        var cc = Cells.Count;
        for (var c = 0; c < cc; c++)
        {
          CCell cell = Cells[c];
          if (cell == null || !cell.Fix(hLen))
          {
            Cells.RemoveAt(c);
            cc--;
            c--;
          }
        }
        Cells.Sort(CCell.comparerSRC);
      }

      /// <summary>
      /// Copies the Headers and TimeFormats arrays, but the new Cells list holds the same CCell
      /// objects, so changing a cell through either table affects both.
      /// </summary>
      public CTable Clone()
      {
        CTable clone = new CTable();
        int l;
        if (Headers != null)
        {
          l = Headers.Length;
          clone.Headers = new int[l];
          Array.Copy(Headers, clone.Headers, l);
        }
        if (TimeFormats != null)
        {
          l = TimeFormats.Length;
          clone.TimeFormats = new string[l];
          Array.Copy(TimeFormats, clone.TimeFormats, l);
        }
        if (Cells != null)
        {
          clone.Cells = [];
          foreach (CCell item in Cells)
          {
            clone.Cells.Add(item);
          }
        }
        return clone;
      }

      public static ComparerHeaderLen comparerHeaderLen = new ComparerHeaderLen();
      public class ComparerHeaderLen : IComparer<CTable>
      {
        /// <summary>
        /// Descending by header count: lengths 2, 5, 3 sort as 5, 3, 2.
        /// </summary>
        public int Compare(CTable a, CTable b) => b.Headers.Length.CompareTo(a.Headers.Length);
      }

      /// <summary>
      /// Needs Headers with at least one element and non-null TimeFormats and Cells, which holds
      /// after Prepare.
      /// </summary>
      internal void GetCSCode(StringBuilder sb)
      {
        sb.Append("                new CTable(");
        sb.Append("new int[] {");
        var hlen = Headers.Length;
        sb.Append(Headers[0]);
        for (int i = 1; i < hlen; i++)
        {
          sb.Append(", " + Headers[i].ToString());
        }
        sb.Append("}, new string[] {");
        hlen = TimeFormats.Length;
        if (hlen > 0)
        {
          sb.Append(CCell.GetStr(TimeFormats[0]));
          for (int i = 1; i < hlen; i++)
          {
            sb.Append(", " + CCell.GetStr(TimeFormats[i]));
          }
        }
        sb.Append("}");
        hlen = Cells.Count;
        for (int i = 0; i < hlen; i++)
        {
          sb.AppendLine(",");
          Cells[i].GetCSCode(sb);
        }
        sb.Append(")");
      }
    }

    /// <summary>
    /// One mapping from a row of source header strings to a target archive quantity, with unit,
    /// data type and prefix.
    /// </summary>
    public class CCell
    {
      public string[] SRCCells;
      public byte Archive;
      public string Group;
      public string SubGroup;
      public string Name;
      public string Unit;
      public string DataType;
      public string Prefix;
      /// <summary>
      /// Transient merge flag; it is not written to the XML file.
      /// </summary>
      [XmlIgnore]
      public bool New;

      public CCell()
      {
      }

      public CCell(byte Archive, string Group, string SubGroup, string Name, string Unit, string DataType, string Prefix, params string[] SRCCells)
      {
        this.SRCCells = SRCCells;
        this.Archive = Archive;
        this.Group = Group;
        this.SubGroup = SubGroup;
        this.Name = Name;
        this.Unit = Unit;
        this.DataType = DataType;
        this.Prefix = Prefix;
      }

      /// <summary>
      /// Takes names and prefix from the editor but the data type from the parameter.
      /// </summary>
      public CCell(int index, string[] SRCCells, Editor editor, string DataType)
      {
        this.SRCCells = SRCCells;
        this.Archive = editor.Arch.ArchNum;
        this.Group = editor.Group.Name;
        this.SubGroup = editor.SubGroup.Name;
        this.Name = editor.Name;
        this.Unit = editor.Unit;
        this.Prefix = editor.Prefix;
        this.DataType = DataType;
      }

      /// <summary>
      /// Formats as sources then path; SRCCells {"U1","V"} gives "U1; V; - Grp\ Sub\ Name [V]".
      /// </summary>
      public override string ToString()
      {
        string header = null;
        if (SRCCells == null)
        {
          header = "NULL - ";
        }
        else
        {
          foreach (var item in SRCCells)
          {
            header += item + "; ";
          }
          header += "- ";
        }
        return header + Group + "\\ " + SubGroup + "\\ " + Name + " [" + Unit + "]";
      }

      // Исправить устаревшие варианты, возвращает false, если удалить
      public bool Fix(int hLen)
      {
        // Archive numbers other than 0 and 6 are reset to 0.
        if (Archive != 0 && Archive != 6)
        {
          Archive = 0;
        }
        // Returns false when the source list is missing or does not match the table's header
        // count, so Prepare removes the cell.
        if (SRCCells == null || SRCCells.Length != hLen)
        {
          return false;
        }
        New = false;
        // Only these prefix labels are accepted; any other value, null included, becomes "×1".
        // GetMul reads just the first character of the label.
        switch (Prefix)
        {
          case "T ×10^12":
          case "m ×10^-3":
          case "µ ×10^-6":
          case "n ×10^-9":
          case "G ×10^9":
          case "M ×10^6":
          case "k ×10^3":
          case "×1":
          case "p ×10^-12":
            break;
          default:
            Prefix = "×1";
            break;
        }
        return true;
      }

      public static ComparerSRC comparerSRC = new ComparerSRC();
      public class ComparerSRC : IComparer<CCell>
      {
        /// <summary>
        /// Orders by source values position by position with culture-sensitive String.CompareTo,
        /// which assumes b has at least as many sources as a. On a full tie New cells come first,
        /// because true sorts before false under the reversed comparison.
        /// </summary>
        public int Compare(CCell a, CCell b)
        {
          string[] sa = a.SRCCells;
          string[] sb = b.SRCCells;
          int len = sa.Length;
          for (int i = 0; i < len; i++)
          {
            int r = sa[i].CompareTo(sb[i]);
            if (r != 0)
            {
              return r;
            }
          }
          return b.New.CompareTo(a.New);
        }
      }

      /// <summary>
      /// True when every mapping field matches and both source arrays are null, or both have equal
      /// length and equal strings in each position; New is ignored.
      /// </summary>
      public bool Equals(CCell a)
      {
        if (Archive == a.Archive && Group == a.Group && SubGroup == a.SubGroup && Name == a.Name && Unit == a.Unit && DataType == a.DataType && Prefix == a.Prefix)
        {
          string[] sa = a.SRCCells;
          if (SRCCells == null)
          {
            return (sa == null);
          }
          else if (sa == null)
          {
            return false;
          }
          int len = SRCCells.Length;
          if (len != sa.Length)
          {
            return false;
          }
          for (int i = 0; i < len; i++)
          {
            if (SRCCells[i] != sa[i])
            {
              return false;
            }
          }
          return true;
        }
        return false;
      }

      internal void GetCSCode(StringBuilder sb)
      {
        sb.Append("                    new CCell(");
        sb.Append(Archive.ToString() + ", ");
        sb.Append(GetStr(Group) + ", ");
        sb.Append(GetStr(SubGroup) + ", ");
        sb.Append(GetStr(Name) + ", ");
        sb.Append(GetStr(Unit) + ", ");
        sb.Append(GetStr(DataType) + ", ");
        sb.Append(GetStr(Prefix));
        foreach (string item in SRCCells)
        {
          sb.Append(", " + GetStr(item));
        }
        sb.Append(")");
      }

      /// <summary>
      /// Puts the value between double quotes exactly as it is, or gives the literal null.
      /// </summary>
      internal static string GetStr(string val)
      {
        if (val == null)
        {
          return "null";
        }
        return "\"" + val + "\"";
      }
    }

    #endregion

    #region SetDataTypeValue

    /// <summary>
    /// Класс для установки значения определённой квантиты определённого типа
    /// </summary>
    abstract class SetValue
    {
      #region Множитель для префикса

      /// <summary>
      /// Picks the multiplier from the prefix label's first character; "k ×10^3" gives 1e3 and "m
      /// ×10^-3" gives 1e-3. An empty label or "×1" gives 1.
      /// </summary>
      public static double GetMul(string format)
      {
        if (!string.IsNullOrEmpty(format))
        {
          switch (format[0])
          {
            case 'T': return 1e+12;
            case 'G': return 1e+9;
            case 'M': return 1e+6;
            case 'k': return 1e+3;
            case 'm': return 1e-3;
            case 'µ': return 1e-6;
            case 'n': return 1e-9;
            case 'p': return 1e-12;
          }
        }
        return 1;
      }

      #endregion

      /// <summary>
      /// Position of the source column inside the values list passed to Set.
      /// </summary>
      public int index;
      public abstract void Set(ENVIS.Model.UniArchiveBase obj, List<string> values);
      /// <summary>
      /// Builds the typed field setter; it must run before Set, which calls that setter.
      /// </summary>
      public abstract void SetDelegate(QUADETOR.Types.FieldQuant f);
    }

    // 4-байтное вещественное число
    class SetFloatValue : SetValue
    {
      double mul;
      FieldAcces.FieldSetDelegate<float> SET;
      CultureInfo culture;
      public SetFloatValue(CultureInfo culture, double mul, int index)
      {
        this.culture = culture;
        this.mul = mul;
        this.index = index;
      }
      /// <summary>
      /// A missing column or unparsable text stores NaN. With a culture using a comma decimal
      /// separator, "1,5" and multiplier 1e3 store 1500f.
      /// </summary>
      public override void Set(ENVIS.Model.UniArchiveBase obj, List<string> values)
      {
        if (values.Count > index)
        {
          bool b = double.TryParse(values[index], NumberStyles.Float, culture, out double d);
          SET(obj, b ? (float)(d * mul) : float.NaN);
        }
        else
        {
          SET(obj, float.NaN);
        }
      }
      public override void SetDelegate(FieldQuant f)
      {
        SET = FieldAcces.GetFieldSetDelegate<float>(f.field);
      }
    }

    // 8-байтное вещественное число
    class SetDoubleValue : SetValue
    {
      double mul;
      FieldAcces.FieldSetDelegate<double> SET;
      CultureInfo culture;
      public SetDoubleValue(CultureInfo culture, double mul, int index)
      {
        this.culture = culture;
        this.mul = mul;
        this.index = index;
      }
      /// <summary>
      /// Same as the float setter but keeps double precision; a missing column or bad text stores
      /// NaN.
      /// </summary>
      public override void Set(ENVIS.Model.UniArchiveBase obj, List<string> values)
      {
        if (values.Count > index)
        {
          bool b = double.TryParse(values[index], NumberStyles.Float, culture, out double d);
          SET(obj, b ? d * mul : double.NaN);
        }
        else
        {
          SET(obj, double.NaN);
        }
      }
      public override void SetDelegate(FieldQuant f)
      {
        SET = FieldAcces.GetFieldSetDelegate<double>(f.field);
      }

      /// <summary>
      /// Checks only that the text parses with the culture; no range applies to double.
      /// </summary>
      public static bool Test(string str, CultureInfo culture)
      {
        return double.TryParse(str, NumberStyles.Float, culture, out _);
      }
    }

    // 1-байтное целое беззнаковое
    class SetU8Value : SetValue
    {
      double mul;
      FieldAcces.FieldSetDelegate<byte> SET;
      CultureInfo culture;
      public SetU8Value(CultureInfo culture, double mul, int index)
      {
        this.culture = culture;
        this.mul = mul;
        this.index = index;
      }
      /// <summary>
      /// A missing column or unparsable text leaves the field unchanged, unlike the floating
      /// setters. Scaled values are clamped and then truncated: -3 → 0, 300 → 255, 12.7 → 12.
      /// </summary>
      public override void Set(ENVIS.Model.UniArchiveBase obj, List<string> values)
      {
        if (values.Count <= index)
          return;
        if (double.TryParse(values[index], NumberStyles.Float, culture, out double d))
        {
          d *= mul;
          if (d <= 0) { SET(obj, (byte)0); }
          else if (d >= 255) { SET(obj, (byte)255); }
          else { SET(obj, (byte)d); }
        }
      }
      public override void SetDelegate(FieldQuant f)
      {
        SET = FieldAcces.GetFieldSetDelegate<byte>(f.field);
      }

      /// <summary>
      /// Accepts scaled values in [0, 256), so 255.9 passes and Set stores 255.
      /// </summary>
      public static bool Test(string str, CultureInfo culture, double mul)
      {
        if (!double.TryParse(str, NumberStyles.Float, culture, out double d))
        {
          return false;
        }
        d *= mul;
        return d >= 0 && d < 256;
      }
    }

    // 1-байтное целое знаковое
    class SetS8Value : SetValue
    {
      double mul;
      FieldAcces.FieldSetDelegate<sbyte> SET;
      CultureInfo culture;
      public SetS8Value(CultureInfo culture, double mul, int index)
      {
        this.culture = culture;
        this.mul = mul;
        this.index = index;
      }

      /// <summary>
      /// Clamps the scaled value to -128..127 and truncates toward zero: -200 → -128, -5.5 → -5;
      /// missing or bad text leaves the field unchanged.
      /// </summary>
      public override void Set(ENVIS.Model.UniArchiveBase obj, List<string> values)
      {
        if (values.Count <= index)
        {
          return;
        }
        if (double.TryParse(values[index], NumberStyles.Float, culture, out double d))
        {
          d *= mul;
          if (d <= sbyte.MinValue) { SET(obj, sbyte.MinValue); }
          else if (d >= sbyte.MaxValue) { SET(obj, sbyte.MaxValue); }
          else { SET(obj, (sbyte)d); }
        }
      }

      public override void SetDelegate(FieldQuant f)
      {
        SET = FieldAcces.GetFieldSetDelegate<sbyte>(f.field);
      }

      /// <summary>
      /// Accepts scaled values in [-128, 128).
      /// </summary>
      public static bool Test(string str, CultureInfo culture, double mul)
      {
        if (!double.TryParse(str, NumberStyles.Float, culture, out double d))
        {
          return false;
        }
        d *= mul;
        return d >= sbyte.MinValue && d < sbyte.MaxValue + 1;
      }
    }

    // 2-байтное целое беззнаковое
    class SetU16Value : SetValue
    {
      double mul;
      FieldAcces.FieldSetDelegate<ushort> SET;
      CultureInfo culture;
      public SetU16Value(CultureInfo culture, double mul, int index)
      {
        this.culture = culture;
        this.mul = mul;
        this.index = index;
      }
      /// <summary>
      /// Clamps to 0..65535 and truncates; a missing column or bad text leaves the field unchanged.
      /// </summary>
      public override void Set(ENVIS.Model.UniArchiveBase obj, List<string> values)
      {
        if (values.Count <= index)
          return;
        if (double.TryParse(values[index], NumberStyles.Float, culture, out double d))
        {
          d *= mul;
          if (d <= 0) { SET(obj, (ushort)0); }
          else if (d >= ushort.MaxValue) { SET(obj, ushort.MaxValue); }
          else { SET(obj, (ushort)d); }
        }
      }
      public override void SetDelegate(FieldQuant f)
      {
        SET = FieldAcces.GetFieldSetDelegate<ushort>(f.field);
      }

      /// <summary>
      /// Accepts scaled values in [0, 65536); the bound is computed in int.
      /// </summary>
      public static bool Test(string str, CultureInfo culture, double mul)
      {
        if (!double.TryParse(str, NumberStyles.Float, culture, out double d))
        {
          return false;
        }
        d *= mul;
        return d >= 0 && d < ushort.MaxValue + 1;
      }
    }

    // 2-байтное целое знаковое
    class SetS16Value : SetValue
    {
      double mul;
      FieldAcces.FieldSetDelegate<short> SET;
      CultureInfo culture;
      public SetS16Value(CultureInfo culture, double mul, int index)
      {
        this.culture = culture;
        this.mul = mul;
        this.index = index;
      }

      /// <summary>
      /// Clamps to -32768..32767 and truncates; a missing column or bad text leaves the field
      /// unchanged.
      /// </summary>
      public override void Set(ENVIS.Model.UniArchiveBase obj, List<string> values)
      {
        if (values.Count <= index)
        {
          return;
        }
        if (double.TryParse(values[index], NumberStyles.Float, culture, out double d))
        {
          d *= mul;
          if (d <= short.MinValue) { SET(obj, short.MinValue); }
          else if (d >= short.MaxValue) { SET(obj, short.MaxValue); }
          else { SET(obj, (short)d); }
        }
      }

      public override void SetDelegate(FieldQuant f)
      {
        SET = FieldAcces.GetFieldSetDelegate<short>(f.field);
      }

      /// <summary>
      /// Accepts scaled values in [-32768, 32768).
      /// </summary>
      public static bool Test(string str, CultureInfo culture, double mul)
      {
        if (!double.TryParse(str, NumberStyles.Float, culture, out double d))
        {
          return false;
        }
        d *= mul;
        return d >= short.MinValue && d < short.MaxValue + 1;
      }
    }

    // 4-байтное целое беззнаковое
    class SetU32Value : SetValue
    {
      double mul;
      FieldAcces.FieldSetDelegate<uint> SET;
      CultureInfo culture;
      public SetU32Value(CultureInfo culture, double mul, int index)
      {
        this.culture = culture;
        this.mul = mul;
        this.index = index;
      }
      /// <summary>
      /// Clamps to 0..4294967295 and truncates; a missing column or bad text leaves the field
      /// unchanged.
      /// </summary>
      public override void Set(ENVIS.Model.UniArchiveBase obj, List<string> values)
      {
        if (values.Count <= index)
          return;
        if (double.TryParse(values[index], NumberStyles.Float, culture, out double d))
        {
          d *= mul;
          if (d <= 0) { SET(obj, (uint)0); }
          else if (d >= uint.MaxValue) { SET(obj, uint.MaxValue); }
          else { SET(obj, (uint)d); }
        }
      }
      public override void SetDelegate(FieldQuant f)
      {
        SET = FieldAcces.GetFieldSetDelegate<uint>(f.field);
      }

      /// <summary>
      /// The upper bound is computed in long so it equals 4294967296; uint arithmetic could not
      /// represent it.
      /// </summary>
      public static bool Test(string str, CultureInfo culture, double mul)
      {
        if (!double.TryParse(str, NumberStyles.Float, culture, out double d))
        {
          return false;
        }
        d *= mul;
        return d >= 0 && d < ((long)uint.MaxValue + 1);
      }
    }

    // 4-байтное целое знаковое
    partial class SetS32Value : SetValue
    {
      double mul;
      FieldAcces.FieldSetDelegate<int> SET;
      CultureInfo culture;
      /// <summary>
      /// Stores culture, multiplier and column index the same way as the other setters.
      /// </summary>
      public SetS32Value(CultureInfo culture, double mul, int index)
      {
        this.culture = culture;
        this.mul = mul;
        this.index = index;
      }
    }
    #endregion
  }
}
