using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests share the simulated-device list and the program's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    internal static class TestSupport
    {
        /// <summary>
        /// Points both device stand-ins at a fresh simulated-device list holding these lines.
        /// </summary>
        public static string UseDevices(params string[] lines)
        {
            string path = Path.Combine(Path.GetTempPath(), "devices-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(path, lines);
            Environment.SetEnvironmentVariable("SIMULATED_DEVICES", path);
            return path;
        }

        public static string Firmware(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Firmware", name);
        }

        private static readonly BlockingCollection<Action> uiWork = new BlockingCollection<Action>();
        private static Thread uiThread;

        /// <summary>
        /// Runs the action on the one UI thread all pages share, as in the program: Mono's WinForms
        /// marshals to the first UI thread of a process only.
        /// </summary>
        public static void RunUi(Action action)
        {
            if (uiThread == null)
            {
                uiThread = new Thread(() =>
                {
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    foreach (Action work in uiWork.GetConsumingEnumerable())
                    {
                        work();
                    }
                }) { IsBackground = true };
                uiThread.SetApartmentState(ApartmentState.STA);
                uiThread.Start();
            }
            Exception error = null;
            var done = new ManualResetEventSlim();
            uiWork.Add(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    error = e;
                }
                done.Set();
            });
            done.Wait();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Handles window messages until the condition holds or the time runs out.
        /// </summary>
        public static bool Pump(Func<bool> done, int seconds = 30)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        public static T Get<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void Call(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }
    }
}
