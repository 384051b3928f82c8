/*
 * Persists one ticket through XPO, with a database-generated integer key. GetTicket copies every
 * stored field into a Ticket for code outside the persistence layer.
 */
using System;
using DevExpress.Xpo;

namespace ENVIS.Model
{
	/// <summary>A ticket (comment on a table or graph) as the database keeps it.</summary>
	public class UniTicket : XPLiteObject
	{
		[Key(true)]
		public int Id;
		public SmpMeasNameDB measName;
		public byte Archive;
		public string Column;
		[DbType("datetime2")]
		public DateTime From;
		[DbType("datetime2")]
		public DateTime To;
		public byte[] Graph;
		[DbType("datetime2")]
		public DateTime Time;
		[DbType("datetime2")]
		public DateTime EditTime;
		public string User;
		public string Title;
		public string Message;
		public TicketStatus Status;
		public string CommentsXML;

		public UniTicket(Session session) : base(session) { }

		public Ticket GetTicket()
		{
			// Arguments follow Ticket's constructor order, not the field order above; same-typed
			// ones such as From and To could be swapped without a compile error.
			return new Ticket(Id, measName, Archive, Time, User, Title, Message, Column, From, To, EditTime, Status, CommentsXML, Graph);
		}
	}
}
