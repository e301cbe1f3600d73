// Stand-in of Android.OS: the UI thread's looper and handlers, bundles and build information.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Runtime;

namespace Android.OS
{
    /// <summary>
    /// A thread with a message queue ordered by due time. The main looper is the app's UI thread;
    /// a SynchronizationContext on it makes await resume there, as on a phone.
    /// </summary>
    public class Looper : Java.Lang.Object
    {
        [ThreadStatic]
        private static Looper _current;

        private readonly object _lock = new object();
        private readonly List<Message> _queue = new List<Message>();
        private long _sequence;
        private int _running;

        private Looper()
        {
        }

        public static Looper MainLooper { get; private set; }

        public static Looper MyLooper() => _current;

        public Java.Lang.Thread Thread { get; private set; }

        /// <summary>
        /// Unhandled exceptions of UI messages; on a phone each would end the app.
        /// </summary>
        public static event Action<System.Exception> Crashed;

        /// <summary>
        /// Starts the main looper's thread; the host calls it once.
        /// </summary>
        public static Looper StartMain()
        {
            var looper = new Looper();
            var started = new ManualResetEventSlim();
            var thread = new System.Threading.Thread(() =>
            {
                _current = looper;
                SynchronizationContext.SetSynchronizationContext(new UiSynchronizationContext(looper));
                started.Set();
                looper.Loop();
            }) { IsBackground = true, Name = "main" };
            looper.Thread = new Java.Lang.Thread(thread);
            MainLooper = looper;
            thread.Start();
            started.Wait();
            return looper;
        }

        public bool IsCurrentThread => _current == this;

        internal void Post(Action action, long delayMillis, object token)
        {
            lock (_lock)
            {
                var message = new Message(DateTime.UtcNow.AddMilliseconds(Math.Max(0, delayMillis)), ++_sequence, action, token);
                int index = _queue.FindIndex(m => m.Due > message.Due);
                _queue.Insert(index < 0 ? _queue.Count : index, message);
                Monitor.PulseAll(_lock);
            }
        }

        internal void Remove(object token)
        {
            lock (_lock)
            {
                _queue.RemoveAll(m => token == null || ReferenceEquals(m.Token, token));
            }
        }

        /// <summary>
        /// True when nothing runs and nothing is due within the given time.
        /// </summary>
        public bool IsIdle(int withinMillis)
        {
            lock (_lock)
            {
                return _running == 0 && (_queue.Count == 0 || _queue[0].Due > DateTime.UtcNow.AddMilliseconds(withinMillis));
            }
        }

        /// <summary>
        /// Runs the action on this thread and waits for it; exceptions reach the caller.
        /// </summary>
        public void Invoke(Action action)
        {
            if (IsCurrentThread)
            {
                action();
                return;
            }
            System.Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (System.Exception ex)
                    {
                        error = ex;
                    }
                    finally
                    {
                        done.Set();
                    }
                }, 0, null);
                done.Wait();
            }
            if (error != null)
                throw new AggregateException(error);
        }

        private void Loop()
        {
            while (true)
            {
                Message next;
                lock (_lock)
                {
                    while (_queue.Count == 0 || _queue[0].Due > DateTime.UtcNow)
                    {
                        if (_queue.Count == 0)
                            Monitor.Wait(_lock);
                        else
                            Monitor.Wait(_lock, Math.Max(1, (int)(_queue[0].Due - DateTime.UtcNow).TotalMilliseconds));
                    }
                    next = _queue[0];
                    _queue.RemoveAt(0);
                    _running++;
                }
                try
                {
                    next.Action();
                }
                catch (System.Exception ex)
                {
                    Console.Error.WriteLine("Unhandled exception on the UI thread: " + ex);
                    Crashed?.Invoke(ex);
                }
                finally
                {
                    lock (_lock)
                    {
                        _running--;
                    }
                }
            }
        }

        private sealed class Message
        {
            public Message(DateTime due, long sequence, Action action, object token)
            {
                Due = due.AddTicks(sequence % 10);
                Action = action;
                Token = token;
            }

            public DateTime Due { get; }

            public Action Action { get; }

            public object Token { get; }
        }

        private sealed class UiSynchronizationContext : SynchronizationContext
        {
            private readonly Looper _looper;

            public UiSynchronizationContext(Looper looper)
            {
                _looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state) => _looper.Post(() => d(state), 0, null);

            public override void Send(SendOrPostCallback d, object state) => _looper.Invoke(() => d(state));

            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public class Handler : Java.Lang.Object
    {
        private readonly Looper _looper;

        /// <summary>
        /// With no looper on the current thread this falls back to the main looper. Android's
        /// no-argument Handler throws there instead.
        /// </summary>
        public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper)
        {
        }

        public Handler(Looper looper)
        {
            _looper = looper ?? Looper.MainLooper;
        }

        public Looper Looper => _looper;

        public bool Post(Action action)
        {
            _looper.Post(action, 0, action);
            return true;
        }

        public bool Post(Java.Lang.IRunnable runnable)
        {
            _looper.Post(runnable.Run, 0, runnable);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            _looper.Post(action, delayMillis, action);
            return true;
        }

        public bool PostDelayed(Java.Lang.IRunnable runnable, long delayMillis)
        {
            _looper.Post(runnable.Run, delayMillis, runnable);
            return true;
        }

        public void RemoveCallbacks(Java.Lang.IRunnable runnable)
        {
            // The looper removes every queued post with this runnable as its token, including
            // posts made through other handlers on the same looper. Android removes only this
            // handler's posts.
            if (runnable != null)
                _looper.Remove(runnable);
        }

        public void RemoveCallbacks(Action action)
        {
            if (action != null)
                _looper.Remove(action);
        }

        public void RemoveCallbacksAndMessages(Java.Lang.Object token)
        {
            // A null token empties the whole looper queue, including other handlers' posts and
            // await continuations. Android removes only this handler's messages.
            _looper.Remove(token);
        }
    }

    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public bool ContainsKey(string key) => _values.ContainsKey(key);

        public bool IsEmpty => _values.Count == 0;

        public ICollection<string> KeySet() => _values.Keys;

        public object Get(string key) => _values.TryGetValue(key, out var value) ? value : null;

        public void PutString(string key, string value) => _values[key] = value;

        public string GetString(string key) => Get(key) as string;

        public string GetString(string key, string defaultValue) => Get(key) as string ?? defaultValue;

        public void PutBoolean(string key, bool value) => _values[key] = value;

        public bool GetBoolean(string key, bool defaultValue = false) => Get(key) is bool value ? value : defaultValue;

        public void PutInt(string key, int value) => _values[key] = value;

        public int GetInt(string key, int defaultValue = 0) => Get(key) is int value ? value : defaultValue;

        public void PutLong(string key, long value) => _values[key] = value;

        public long GetLong(string key, long defaultValue = 0) => Get(key) is long value ? value : defaultValue;

        public void PutDouble(string key, double value) => _values[key] = value;

        public double GetDouble(string key, double defaultValue = 0) => Get(key) is double value ? value : defaultValue;

        internal void Put(string key, object value) => _values[key] = value;
    }

    public class IBinder : Java.Lang.Object
    {
    }

    public enum BuildVersionCodes
    {
        Kitkat = 19,
        Lollipop = 21,
        M = 23,
        N = 24,
        O = 26,
        P = 28,
        Q = 29,
    }

    public static class Build
    {
        public static string Manufacturer => "Stand-in";

        public static string Model => "Host";

        public static class VERSION
        {
            /// <summary>
            /// Always reports API 28 and release "9" whatever the host, so any version check for Q
            /// or later comes out false.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;

            public static string Release => "9";
        }
    }
}

namespace Java.Lang
{
    public class Thread : Object
    {
        internal Thread(System.Threading.Thread thread)
        {
            Managed = thread;
        }

        internal System.Threading.Thread Managed { get; }

        /// <summary>
        /// Each call wraps the current thread in a new object, so compare threads with Equals,
        /// which matches the managed thread, not with ==.
        /// </summary>
        public static Thread CurrentThread() => new Thread(System.Threading.Thread.CurrentThread);

        public override bool Equals(object obj) => obj is Thread other && other.Managed == Managed;

        public override int GetHashCode() => Managed.GetHashCode();
    }
}
