// Stand-in for the host's automation runtime: runs automation calls on one owner thread.
using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace torneTec.Common.Automation
{
    /// <summary>
    /// Marshals calls onto the one owner thread that all invokers share. The owner thread runs the
    /// queued calls in order; a call from any other thread waits for its result there.
    /// </summary>
    public class STAInvoker
    {
        private static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private static readonly Thread owner = StartOwner();

        public delegate TResult STACallWrapper<TResult>();
        public delegate TResult STACallWrapper<TResult, T1>(T1 arg1);
        public delegate TResult STACallWrapper<TResult, T1, T2>(T1 arg1, T2 arg2);
        public delegate TResult STACallWrapper<TResult, T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);
        public delegate TResult STACallWrapper<TResult, T1, T2, T3, T4, T5>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5);
        public delegate TResult STACallWrapper<TResult, T1, T2, T3, T4, T5, T6, T7, T8>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, T8 arg8);
        public delegate void STACallWrapperVoid();
        public delegate void STACallWrapperVoid<T1>(T1 arg1);
        public delegate void STACallWrapperVoid<T1, T2>(T1 arg1, T2 arg2);

        /// <summary>
        /// True on every thread but the owner thread.
        /// </summary>
        public bool InvokeRequired
        {
            get { return Thread.CurrentThread != owner; }
        }

        public TResult Call<TResult>(STACallWrapper<TResult> method)
        {
            return Run(() => method());
        }

        public TResult Call<TResult, T1>(STACallWrapper<TResult, T1> method, T1 arg1)
        {
            return Run(() => method(arg1));
        }

        public TResult Call<TResult, T1, T2>(STACallWrapper<TResult, T1, T2> method, T1 arg1, T2 arg2)
        {
            return Run(() => method(arg1, arg2));
        }

        public TResult Call<TResult, T1, T2, T3>(STACallWrapper<TResult, T1, T2, T3> method, T1 arg1, T2 arg2, T3 arg3)
        {
            return Run(() => method(arg1, arg2, arg3));
        }

        public TResult Call<TResult, T1, T2, T3, T4, T5>(STACallWrapper<TResult, T1, T2, T3, T4, T5> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            return Run(() => method(arg1, arg2, arg3, arg4, arg5));
        }

        public TResult Call<TResult, T1, T2, T3, T4, T5, T6, T7, T8>(STACallWrapper<TResult, T1, T2, T3, T4, T5, T6, T7, T8> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, T8 arg8)
        {
            return Run(() => method(arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8));
        }

        public void Call(STACallWrapperVoid method)
        {
            Run(() => { method(); return true; });
        }

        public void Call<T1>(STACallWrapperVoid<T1> method, T1 arg1)
        {
            Run(() => { method(arg1); return true; });
        }

        public void Call<T1, T2>(STACallWrapperVoid<T1, T2> method, T1 arg1, T2 arg2)
        {
            Run(() => { method(arg1, arg2); return true; });
        }

        private TResult Run<TResult>(Func<TResult> method)
        {
            if (!InvokeRequired)
            {
                return method();
            }

            TResult result = default(TResult);
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                queue.Add(() =>
                {
                    try
                    {
                        result = method();
                    }
                    catch (Exception e)
                    {
                        error = ExceptionDispatchInfo.Capture(e);
                    }
                    done.Set();
                });
                done.Wait();
            }
            error?.Throw();
            return result;
        }

        private static Thread StartOwner()
        {
            Thread thread = new Thread(() =>
            {
                foreach (Action call in queue.GetConsumingEnumerable())
                {
                    call();
                }
            });
            thread.IsBackground = true;
            thread.Name = "Automation owner";
            thread.Start();
            return thread;
        }
    }
}
