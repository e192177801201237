/*
 * Test helper: answers the modal dialogs a form's work opens (recording their titles) and pumps
 * the WinForms message loop, so that async void work of the program runs to its end in a test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin.Tests
{
    internal sealed class Dialogs : IDisposable
    {
        public readonly List<string> Titles = new List<string>();
        private readonly HashSet<Form> answered = new HashSet<Form>();
        private readonly Timer timer = new Timer { Interval = 50 };

        /// <summary>Each modal dialog that opens is handed once to answer, which closes it.</summary>
        public Dialogs(Action<Form> answer)
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    if (answered.Add(f))
                    {
                        Titles.Add(f.Text);
                        answer(f);
                    }
            };
            timer.Start();
        }

        /// <summary>Runs the message loop until done() holds; fails after ms milliseconds.</summary>
        public static void Pump(Func<bool> done, int ms = 30000)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > ms) throw new TimeoutException("The awaited work did not end.");
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>Waits for the program's task while the message loop runs its continuations.</summary>
        public static T Await<T>(Task<T> task)
        {
            Pump(() => task.IsCompleted);
            return task.Result;
        }

        public static void Await(Task task)
        {
            Pump(() => task.IsCompleted);
            task.Wait();
        }

        /// <summary>The repository's folder, found above the test's folder.</summary>
        public static string Root()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs"))) dir = dir.Parent;
            return dir.FullName;
        }

        public void Dispose() => timer.Dispose();
    }
}
