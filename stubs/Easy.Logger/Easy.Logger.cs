// Stand-in for Easy.Logger (not served by any registry): forwards logging events as its log4net base class does.
namespace Easy.Logger
{
    /// <summary>
    /// Buffers events as its base does and hands them on from a background timer shortly after they
    /// arrive (not only when the buffer is full or the program ends), so log lines reach the file as logged.
    /// </summary>
    public class AsyncBufferingForwardingAppender : log4net.Appender.BufferingForwardingAppender
    {
        readonly System.Threading.Timer timer;
        int pending;
        public AsyncBufferingForwardingAppender() { timer = new System.Threading.Timer(_ => { pending = 0; Flush(); }); }
        /// <summary>How long an event may wait in the buffer.</summary>
        public System.TimeSpan IdleTime { get; set; } = System.TimeSpan.FromMilliseconds(200);
        protected override void Append(log4net.Core.LoggingEvent loggingEvent)
        {
            base.Append(loggingEvent);
            if (System.Threading.Interlocked.Exchange(ref pending, 1) == 0) timer.Change(IdleTime, System.Threading.Timeout.InfiniteTimeSpan);
        }
        protected override void OnClose() { timer.Dispose(); base.OnClose(); }
    }
}
