using System;
using Xunit;

// Test classes run one after another: drawing text from two threads at once crashes libgdiplus under Mono.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ENVIS.Tests
{
    /// <summary>
    /// The one thread (STA, as the program's Main) that every test making windows runs on, one after
    /// another: Mono's WinForms hands workers' results back to the thread that first made a window.
    /// </summary>
    static class WindowThread
    {
        static readonly System.Collections.Concurrent.BlockingCollection<Action> work = Start();

        static System.Collections.Concurrent.BlockingCollection<Action> Start()
        {
            var queue = new System.Collections.Concurrent.BlockingCollection<Action>();
            var thread = new System.Threading.Thread(() => { foreach (var a in queue.GetConsumingEnumerable()) a(); }) { IsBackground = true };
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            return queue;
        }

        public static void Run(Action body)
        {
            Exception error = null;
            var done = new System.Threading.ManualResetEventSlim();
            work.Add(() => { try { body(); } catch (Exception e) { error = e; } finally { done.Set(); } });
            done.Wait();
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }
    }
}
