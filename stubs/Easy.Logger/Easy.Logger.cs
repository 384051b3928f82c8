// Stand-in for Easy.Logger (not served by any registry): forwards logging events as its log4net base class does.
namespace Easy.Logger
{
    public class AsyncBufferingForwardingAppender : log4net.Appender.BufferingForwardingAppender
    {
    }
}
