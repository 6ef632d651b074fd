// Stand-in for the phone's platform layer (what Xamarin.Forms' Android or iOS backend does): the
// main thread's loop, platform services, system resources, the properties file, the culture and
// the crash reporter's breadcrumbs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Pellelor.Moments.Clients.Services;
using Pellelor.XamarinTools.Core.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    /// <summary>
    /// The main thread: runs what is posted to it, and knows when the app is idle, that is when
    /// nothing is queued and no async void method (a command, a posted lambda) is still running.
    /// </summary>
    public class MainLoop : SynchronizationContext
    {
        readonly Queue<Action> _queue = new Queue<Action>();
        int _operations;

        public Thread Thread { get; } = Thread.CurrentThread;

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (_queue)
            {
                _queue.Enqueue(() => d(state));
                Monitor.PulseAll(_queue);
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            d(state);
        }

        public override void OperationStarted()
        {
            Interlocked.Increment(ref _operations);
        }

        public override void OperationCompleted()
        {
            lock (_queue)
            {
                _operations--;
                Monitor.PulseAll(_queue);
            }
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        public void RunUntilIdle()
        {
            while (true)
            {
                Action next;
                lock (_queue)
                {
                    while (_queue.Count == 0)
                    {
                        if (Volatile.Read(ref _operations) == 0) return;
                        Monitor.Wait(_queue);
                    }
                    next = _queue.Dequeue();
                }
                next();
            }
        }
    }

    public class PlatformServices : IPlatformServices
    {
        readonly MainLoop _loop;

        public PlatformServices(MainLoop loop)
        {
            _loop = loop;
        }

        public bool IsInvokeRequired => Thread.CurrentThread != _loop.Thread;
        /// <summary>
        /// Fixed to "Phone", whereas the Android and iOS backends report "Android" or "iOS", so
        /// Device.RuntimePlatform checks against those values never match in this stub.
        /// </summary>
        public string RuntimePlatform => "Phone";
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public void BeginInvokeOnMainThread(Action action) => _loop.Post(_ => action(), null);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        // Nothing in the app draws, measures, animates, times, opens files or addresses by these.
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        /// <summary>
        /// Throws here, while the real backends give Forms a working ticker, so any Forms animation
        /// would fail in this stub.
        /// </summary>
        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => throw new NotSupportedException();
        public Color GetNamedColor(string name) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
    }

    public class SystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// Returns an empty dictionary here, while the Android and iOS backends fill the system
        /// resources with the Device.Styles entries such as TitleStyle, so those styles are absent
        /// in this stub.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// Keeps Application.Properties (strings, byte arrays, nulls) in one file.
    /// </summary>
    public class PropertiesFile : IDeserializer
    {
        readonly string _path;
        readonly DataContractSerializer _serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

        public PropertiesFile(string path)
        {
            _path = path;
        }

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            if (!File.Exists(_path)) return Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>());
            using (var stream = File.OpenRead(_path))
                return Task.FromResult((IDictionary<string, object>) _serializer.ReadObject(stream));
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            using (var stream = File.Create(_path))
                _serializer.WriteObject(stream, new Dictionary<string, object>(properties));
            return Task.CompletedTask;
        }
    }

    public class Localize : ILocalize
    {
        public CultureInfo GetCurrentCultureInfo() => CultureInfo.CurrentUICulture;

        public void SetLocale() => CultureInfo.CurrentCulture = GetCurrentCultureInfo();
    }

    /// <summary>
    /// Stand-in for the Crittercism crash reporter: breadcrumbs and exceptions go to standard error.
    /// </summary>
    public class Crittercism : ICrittercism
    {
        bool _optOut;

        public void SetUsername(string username) => Console.Error.WriteLine("crittercism: user " + username);
        public void SetMetadata(string key, string value) => Console.Error.WriteLine("crittercism: " + key + "=" + value);
        public void LeaveBreadcrumb(string breadcrumb) => Console.Error.WriteLine("crittercism: " + breadcrumb);
        public void LogHandledException(Exception e) => Console.Error.WriteLine("crittercism: handled " + e.GetType().Name + ": " + e.Message);
        public bool GetOptOutStatus() => _optOut;
        public void GetOptOutStatus(bool status) => _optOut = status;
    }
}
