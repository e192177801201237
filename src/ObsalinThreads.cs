/*
 * The main window's work queue: each added piece of work runs after the one before it has finished,
 * off the window's thread.
 */
using System;
using System.Threading.Tasks;

namespace Obsalin
{
    public class ObsalinThreads
    {
        private readonly object gate = new object();
        private Task last = Task.CompletedTask;

        public Task Add(Func<Task> work)
        {
            lock (gate)
            {
                last = last.ContinueWith(_ => work(), TaskScheduler.Default).Unwrap();
                return last;
            }
        }
    }
}
