/*
 * Connects log4net to a tree-list display. The appender raises a static OnLog event for each
 * logging event, wrapped in OnLog4NetLogEventArgs. LogData copies an event's time, level, logger
 * name, message and exception text, and AddToTreelist shows them as one root row with child rows
 * for any further lines.
 */
using log4net.Appender;
using log4net.Core;
using System;

namespace ENVIS.App.UI_panels
{
    public class LogData
    {
        private DateTime time;
        private string Level;
        private string Name;
        private string Description;
        private string ex;
        public LogData(LoggingEvent le)
        {
            time = le.TimeStamp;
            Level = le.Level.ToString();
            Name = le.LoggerName;
            Description = le.RenderedMessage;
            ex = le.GetExceptionString();
        }

        public void AddToTreelist(DevExpress.XtraTreeList.TreeList list)
        {
            if (!string.IsNullOrEmpty(ex))
                Description += "\r\n" + ex;
            // Line breaks are normalised by dropping \n and splitting on \r, so "a\r\nb" gives
            // root text "a" and one child row "b", while a lone \n simply joins "a\nb" into "ab".
            string[] t = Description.Replace("\n","").Split('\r');
            int c = t.Length;
            var ret = list.AppendNode(new object[] { time,Level,Name, t[0]},null);
            if (c > 1)
            {
                for (int i = 1; i < c; i++)
                    list.AppendNode(new object[] { null,null,null,t[i]},ret);
            }
        }
    }
    public class Log4NetLogEventSourceAppender : AppenderSkeleton
    {
        private object _syncRoot;

        public static event EventHandler<OnLog4NetLogEventArgs> OnLog;

        public Log4NetLogEventSourceAppender()
        {
            _syncRoot = new object();
        }

        /// <summary>
        /// Handlers run synchronously on the logging thread, one at a time per appender instance
        /// because of the lock, and receive a null sender.
        /// </summary>
        protected override void Append(LoggingEvent loggingEvent)
        {
            EventHandler<OnLog4NetLogEventArgs> handler = OnLog;
            if (handler != null)
            {
                lock (_syncRoot)
                {
                    handler(null, new OnLog4NetLogEventArgs(loggingEvent));
                }
            }
        }
    }

    public class OnLog4NetLogEventArgs : EventArgs
    {
        public LoggingEvent LoggingEvent { get; private set; }

        public OnLog4NetLogEventArgs(LoggingEvent loggingEvent)
        {
            LoggingEvent = loggingEvent;
        }
    }

}
