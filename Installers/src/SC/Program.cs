namespace SC
{
    /// <summary>
    /// SC.exe &lt;service name&gt; [m:&lt;machine&gt;] [t:&lt;seconds&gt;]: restarts the service; the
    /// exit code is RunMain's (1 restarted, -2 failed or timed out, -1 error, 0 no name).
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            RunMain.Run(args);
        }
    }
}
