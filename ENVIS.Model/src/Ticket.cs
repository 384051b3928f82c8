/*
 * Models tickets tied to a measurement record, an archive and an optional time range or data
 * column, with a list of comments stored as one XML string. The full constructor rebuilds a ticket
 * from stored fields and parses that XML, and CommentsToXML produces it again. GetSorting returns
 * comparison delegates for ordering lists. GetAdvText, ToString and AppendLine build text using
 * the shared TimeFormat. TicketStatusMethods maps each status to a localized name, and TicketKey
 * groups the time range and column that a ticket refers to.
 */
using QUADETOR.Types;
using ENVIS.Model;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.ComponentModel;

namespace ENVIS.Model
{
    public class Ticket : IGetString
    {
        /// <summary>
        /// Id, Record and Archive are left out of XML and are supplied through the full constructor
        /// instead.
        /// </summary>
        [XmlIgnore]
        public int Id;
        [XmlIgnore]
        public SmpMeasNameDB Record;
        [XmlIgnore]
        public byte Archive;
        public string User;
        public string Title;
        public string Message;
        [DefaultValue(typeof(DateTime), "")]
        public DateTime Time;
        [DefaultValue(typeof(DateTime), "")]
        public DateTime From;
        [DefaultValue(typeof(DateTime), "")]
        public DateTime To;
        [DefaultValue(typeof(DateTime), "")]
        public DateTime EditTime;
        public string Column;
        public TicketStatus Status;
        public byte[] Graph;
        /// <summary>
        /// Null after the parameterless constructor until CommentsFromXML runs; CommentsToXML
        /// handles null the same way as an empty list.
        /// </summary>
        public List<Comment> coments;
        /// <summary>
        /// One serializer is built once and reused by every ticket for both directions.
        /// </summary>
        private static XmlSerializer commentsSerializer = new XmlSerializer(typeof(List<Comment>));
        /// <summary>
        /// Computed once, when the class is first initialized, from the culture of the thread doing
        /// that; later culture changes do not affect it.
        /// </summary>
        public static string TimeFormat = GetTimeFormat();

        public Ticket() { }

        /// <summary>
        /// A new ticket starts as New with an empty comment list; its time fields stay
        /// DateTime.MinValue, which GetAdvText treats as unset.
        /// </summary>
        public Ticket(string User, string Title, string Desc)
        {
            coments = new List<Comment>();
            this.User = User;
            this.Title = Title;
            this.Message = Desc;
            Status = TicketStatus.New;
        }

        public Ticket(int Id, SmpMeasNameDB record, byte Archive, DateTime Time, string User, string Title, string Message, string Column, DateTime From, DateTime To, DateTime EditTime, TicketStatus Status, string CommentXML, byte[] Graph)
        {
            this.Id = Id;
            this.Record = record;
            this.Archive = Archive;
            this.Graph = Graph;
            this.User = User;
            this.Title = Title;
            this.Message = Message;
            this.Time = Time;
            this.From = From;
            this.To = To;
            this.EditTime = EditTime;
            this.Column = Column;
            this.Status = Status;
            // A null or empty CommentXML yields an empty list, never null.
            CommentsFromXML(CommentXML);
        }

        public object ToNodeData()
        {
            return new object[] { this };
        }

        /// <summary>
        /// Převede komentáře na xml string
        /// </summary>
        /// <returns></returns>
        public string CommentsToXML()
        {
            // Returns null instead of an empty XML document; CommentsFromXML turns that null back
            // into an empty list.
            if (coments == null || coments.Count == 0)
                return null;
            using (StringWriter sw = new StringWriter())
            {
                commentsSerializer.Serialize(sw, coments);
                return sw.ToString();
            }
        }

        /// <summary>
        ///  Načte komentáře z xml stringu
        /// </summary>
        /// <param name="str"></param>
        public void CommentsFromXML(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                coments = new List<Comment>();
                return;
            }
            using (StringReader sr = new StringReader(str))
            {
                // If the XML cannot be read, Deserialize throws before the assignment, so the
                // earlier list stays in place.
                coments = commentsSerializer.Deserialize(sr) as List<Comment>;
            }
        }

        /// <summary>
        ///  Vrací delegát sortování pro poplachy
        /// </summary>
        public static Comparison<Ticket> GetSorting(TicketsOrderE order, bool asc)
        {
            // The descending variants swap the operands; any order not listed here sorts by
            // EditTime.
            switch (order)
            {
                case TicketsOrderE.CreateTime:
                    if (asc)
                        return delegate (Ticket a, Ticket b) { return a.Time.CompareTo(b.Time); };
                    return delegate (Ticket a, Ticket b) { return b.Time.CompareTo(a.Time); };
                case TicketsOrderE.FromTime:
                    if (asc)
                        return delegate (Ticket a, Ticket b) { return a.From.CompareTo(b.From); };
                    return delegate (Ticket a, Ticket b) { return b.From.CompareTo(a.From); };
                case TicketsOrderE.Title:
                    if (asc)
                        return delegate (Ticket a, Ticket b) { return a.Title.CompareTo(b.Title); };
                    return delegate (Ticket a, Ticket b) { return b.Title.CompareTo(a.Title); };
                default:
                    if (asc)
                        return delegate (Ticket a, Ticket b) { return a.EditTime.CompareTo(b.EditTime); };
                    return delegate (Ticket a, Ticket b) { return b.EditTime.CompareTo(a.EditTime); };
            }
        }

        /// <summary>
        /// Formátování času
        /// </summary>
        public static string GetTimeFormat()
        {
            // Each separator plus f or s is first joined to the letter, and then the letters are
            // removed, e.g. "dddd, d MMMM yyyy HH:mm:ss" becomes "dddd, d MMMM yyyy HH:mm".
            return Thread.CurrentThread.CurrentCulture.DateTimeFormat.FullDateTimePattern.Replace(".f", "f").Replace(":f", "f").Replace(" f", "f").Replace("f", "").Replace(".s", "s").Replace(":s", "s").Replace(" s", "s").Replace("s", "");
        }


        public string GetAdvText(bool simpleText)
        {
            // Simple text is just the status name.
            if (simpleText)
                return Status.GetString();
            string time = null;
            // A From of MinValue means there is no time; a To of MinValue shows From alone,
            // otherwise "From - To", both in local full format.
            if (From != DateTime.MinValue)
                time = To == DateTime.MinValue ? From.ToLocalTime().ToString("F") + ", " : From.ToLocalTime().ToString("F") + " - " + To.ToLocalTime().ToString("F") + ", ";
            string type = null, element = null, phase = null;
            string C = Column;
            if (Column != null)
            {
                // The text after the last '^' is removed, along with a "_C" just before it, e.g.
                // "P_Q_R_C^1" is cut to "P_Q_R".
                int vIndex = C.LastIndexOf('^');
                // With no '^', or with one at index 2 or lower, Column is used unchanged.
                if (vIndex > 2)
                {
                    if (C[vIndex - 1] == 'C' && C[vIndex - 2] == '_')
                        vIndex -= 2;
                    C = C.Remove(vIndex);
                    string[] strA = C.Split('_');
                    int n = strA.Length;
                    // Three or more parts fill type, element and phase from the first three; any
                    // parts after that are ignored.
                    if (n >= 3)
                    {
                        type = strA[0];
                        element = strA[1];
                        phase = strA[2];
                    }
                    else if (n == 2)
                    {
                        type = strA[0];
                        phase = strA[1];
                    }
                    else if (n == 1)
                        phase = strA[0];
                    // Parts that are missing are passed as null, e.g. "P_R" gives type P and phase
                    // R with element null.
                    C = new QUADETOR.Structures.QuantityDescriptAttribute(phase, null, type, element).GetUserName() + ", ";
                }
            }
            string record = null;
            // Record text comes first: the Graph marker, then the record and archive names. The
            // final order is record, time, column, status.
            if (Graph != null)
                record = global::Resources.GlobalTR.Graph + ", ";
            if (Record != null)
                record = record + Record.ToString() + ", " + ArchDescriptionDB.GetName(Archive) + ", ";
            return record + time + C + Status.GetString();
        }

        public override string ToString()
        {
            // Puts two blank lines before the author line, then another blank line and the
            // message.
            return "\r\n\r\n" + global::Resources.GlobalTR.Author + ": " + User + " " + Time.ToLocalTime().ToString(TimeFormat) + "\r\n\r\n" + Message;
        }

        public void AppendLine(StringBuilder sb, bool simpleText)
        {
            sb.AppendLine(Title);
            sb.AppendLine(GetAdvText(simpleText));
            sb.Append(global::Resources.GlobalTR.Author).Append(": ").Append(User).Append(" ").AppendLine(Time.ToLocalTime().ToString(TimeFormat));
            sb.AppendLine(Message);
            // The rule line ends each ticket block; comments use an indented, shorter rule.
            sb.AppendLine("──────────────────────────────────────────────");
        }

        public string GetBookMarkData()
        {
            // Zero-padded hex: at least 8 digits of record Id, then 2 of archive and 16 of Time
            // ticks.
            return Record.Id.ToString("X8") + Archive.ToString("X2") + Time.Ticks.ToString("X16");
        }
    }

    public class Comment : IGetString
    {
        [DefaultValue(typeof(DateTime), "")]
        public DateTime Time;
        public string User;
        public string Message;
        /// <summary>
        /// All is the default and means the comment sets no status; ToString and AppendLine add the
        /// state-change line only for other values.
        /// </summary>
        [DefaultValue((byte)255)]
        public TicketStatus Status = TicketStatus.All;

        public Comment() { }

        public Comment(DateTime Time, string User, string Message, TicketStatus Status)
        {
            this.Time = Time;
            this.User = User;
            this.Message = Message;
            this.Status = Status;
        }

        public object ToNodeData()
        {
            return new object[] { this };
        }

        public override string ToString()
        {
            return global::Resources.GlobalTR.Author + ": " + User + " " + Time.ToLocalTime().ToString(Ticket.TimeFormat) + "\r\n"
                + Message + (Status == TicketStatus.All ? "" : "\r\n" + string.Format(global::Resources.GlobalTR.StateChangeTo0, Status.GetString()));
        }

        public void AppendLine(StringBuilder sb, bool simpleText)
        {
            // Two-space indent and a shorter rule set comment blocks apart from Ticket.AppendLine
            // output.
            sb.Append("  ").Append(global::Resources.GlobalTR.Author).Append(": ").Append(User).Append(" ").AppendLine(Time.ToLocalTime().ToString(Ticket.TimeFormat));
            sb.Append("  ").AppendLine(Message);
            if (Status != TicketStatus.All)
                sb.AppendFormat(global::Resources.GlobalTR.StateChangeTo0, Status.GetString()).AppendLine();
            sb.AppendLine("  ────────────────────────────────────────────");
        }
    }

    public static class TicketStatusMethods
    {
        /// <summary>
        /// Values not listed return null, which string concatenation in GetAdvText turns into
        /// nothing.
        /// </summary>
        public static string GetString(this TicketStatus s)
        {
            switch (s)
            {
                case TicketStatus.New:
                    return global::Resources.GlobalTR.New;
                case TicketStatus.Active:
                    return global::Resources.GlobalTR.Active;
                case TicketStatus.Fixed:
                    return global::Resources.GlobalTR.Fixed;
                case TicketStatus.Closed:
                    return global::Resources.GlobalTR.Closed;
                case TicketStatus.All:
                    return global::Resources.GlobalTR.All;
                default:
                    return null;
            }
        }
    }

    /// <summary>
    ///     Klič pro výstrahy
    /// </summary>
    public struct TicketKey
    {
        /// <summary>
        ///     Od kdy platí
        /// </summary>
        public DateTime From;

        /// <summary>
        ///     Do kdy platí
        /// </summary>
        public DateTime To;

        /// <summary>
        ///     Sloupec v data graphu
        /// </summary>
        public string Column;

        /// <summary>
        ///     Konstruktor s 1 časem pro hodnoty
        /// </summary>
        public TicketKey(DateTime From, string Column)
        {
            this.From = From;
            // A To of MinValue marks a single point in time, the same way GetAdvText reads To.
            this.To = DateTime.MinValue;
            this.Column = Column;
        }

        /// <summary>
        ///     Konstruktor s 2 časy pro hodnoty
        /// </summary>
        public TicketKey(DateTime From, DateTime To, string Column)
        {
            this.From = From;
            this.To = To;
            this.Column = Column;
        }

        /// <summary>
        ///     Konstruktor z ticketu
        /// </summary>
        public TicketKey(Ticket t)
        {
            // Copies exactly the three fields that GetHashCode uses, so a ticket and its key hash
            // alike.
            this.From = t.From;
            this.To = t.To;
            this.Column = t.Column;
        }

        public override int GetHashCode()
        {
            // A null Column contributes -1; because XOR is symmetric, swapping From and To gives
            // the same hash.
            return (Column == null ? -1 : Column.GetHashCode()) ^ From.GetHashCode() ^ To.GetHashCode();
        }
    }
}
