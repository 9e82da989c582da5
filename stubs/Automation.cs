// Stand-in for the host's framework: the STA thread that runs every automation call, and the flag that marks
// a call as coming from automation.
using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace torneTec.Common.Automation
{
    /// <summary>
    /// The host's single STA thread, stood in by one background thread for the whole process that runs the
    /// queued calls one after another.
    /// </summary>
    public class STAInvoker
    {
        public delegate T STACallWrapper<T>();
        public delegate TR STACallWrapper<TR, TA>(TA arg);
        public delegate void STACallWrapperVoid<T>(T value);

        private static readonly BlockingCollection<Action> s_calls = new BlockingCollection<Action>();
        private static readonly Thread s_thread = StartThread();

        public bool InvokeRequired { get { return Thread.CurrentThread != s_thread; } }

        public T Call<T>(STACallWrapper<T> call) { return Run(() => call()); }

        public void Call<T>(STACallWrapperVoid<T> call, T value) { Run(() => { call(value); return 0; }); }

        public TR Call<TR, TA>(STACallWrapper<TR, TA> call, TA arg) { return Run(() => call(arg)); }

        private static Thread StartThread()
        {
            var thread = new Thread(() => { foreach (Action call in s_calls.GetConsumingEnumerable()) call(); });
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }

        /// <summary>
        /// Queues the call, waits for it and hands back its result, or rethrows its exception unchanged.
        /// </summary>
        private static T Run<T>(Func<T> func)
        {
            T result = default(T);
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                s_calls.Add(() =>
                {
                    try { result = func(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null) error.Throw();
            return result;
        }
    }

    /// <summary>
    /// While it lives, the current thread counts as automated or not; disposing puts back what was there before.
    /// </summary>
    public class AutomationFlag : IDisposable
    {
        [ThreadStatic]
        private static bool s_automated;

        private readonly bool m_previous;

        public AutomationFlag(bool automated)
        {
            this.m_previous = s_automated;
            s_automated = automated;
        }

        internal static bool IsAutomated { get { return s_automated; } }

        public void Dispose() { s_automated = this.m_previous; }
    }
}
