// Stand-in for the phone platform that Xamarin.Forms needs under an app (no platform of Xamarin.Forms
// runs on desktop .NET): one main thread with a loop that posted work and async continuations return
// to, timers, named sizes and colours, and, printed as a line, what the phone hands to other apps and
// the app closing itself.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ZensaVik.Host
{
    /// <summary>
    /// The main thread: runs posted work one item at a time and counts what is still to come.
    /// </summary>
    public class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        int busy, pending;
        public Thread Thread { get; private set; }
        public event Action<Exception> Failed;

        public MainLoop()
        {
            Thread = new Thread(Run) { IsBackground = true, Name = "main" };
            Thread.Start();
        }

        public bool Idle => queue.Count == 0 && Volatile.Read(ref busy) == 0;

        /// <summary>The app's async void methods begun and not yet ended: each is awaiting something.</summary>
        public int Pending => Volatile.Read(ref pending);

        public override void OperationStarted() => Interlocked.Increment(ref pending);

        public override void OperationCompleted() => Interlocked.Decrement(ref pending);

        public void Enqueue(Action action) => queue.Add(action);

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));

        public T Invoke<T>(Func<T> func)
        {
            if (Thread.CurrentThread == Thread)
                return func();
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            queue.Add(() =>
            {
                try { done.SetResult(func()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        public void Invoke(Action action) => Invoke(() => { action(); return 0; });

        void Run()
        {
            SetSynchronizationContext(this);
            foreach (var action in queue.GetConsumingEnumerable())
            {
                Interlocked.Increment(ref busy);
                try { action(); }
                catch (Exception e) { Failed?.Invoke(e); }
                finally { Interlocked.Decrement(ref busy); }
            }
        }
    }

    /// <summary>
    /// Counts the HTTP requests on their way, so that the host knows when the app is quiet.
    /// </summary>
    class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        public static int InFlight;

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this);
        }

        public void OnNext(KeyValuePair<string, object> e)
        {
            if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                Interlocked.Increment(ref InFlight);
            else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                Interlocked.Decrement(ref InFlight);
        }

        public void OnCompleted() { }
        public void OnError(Exception error) { }
    }

    class PlatformServices : IPlatformServices
    {
        readonly MainLoop loop;
        readonly Action<Uri> open;
        readonly Action quit;

        public PlatformServices(MainLoop loop, Action<Uri> open, Action quit)
        {
            this.loop = loop;
            this.open = open;
            this.quit = quit;
        }

        public bool IsInvokeRequired => Thread.CurrentThread != loop.Thread;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;
        public void BeginInvokeOnMainThread(Action action) => loop.Enqueue(action);
        public Ticker CreateTicker() => new HostTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        /// <summary>
        /// Returns the input unchanged, where Xamarin.Forms platforms return a hash of it.
        /// </summary>
        public string GetHash(string input) => input;
        /// <summary>
        /// Returns the input unchanged, not its MD5 digest as the platforms do.
        /// </summary>
        public string GetMD5Hash(string input) => input;
        /// <summary>
        /// Every name gives Color.Default here, while the platforms look up their named system
        /// colours.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;
        /// <summary>
        /// The cancellation token is ignored, unlike the platforms, which pass it on to the
        /// download.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new System.Net.Http.HttpClient().GetStreamAsync(uri);
        /// <summary>
        /// Nothing persists: EmptyStore reports every file and folder missing and opens each file
        /// as a new empty MemoryStream, where the platforms use the app's isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => new EmptyStore();
        public void OpenUriAction(Uri uri) => open(uri);
        public void QuitApplication() => quit();
        /// <summary>
        /// Every view measures zero by zero here, where the platforms measure the native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: case NamedSize.Caption: return 12;
                case NamedSize.Medium: case NamedSize.Subtitle: return 16;
                case NamedSize.Large: case NamedSize.Title: return 20;
                case NamedSize.Header: return 24;
                default: return 14;
            }
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => loop.Enqueue(() =>
            {
                if (!callback())
                    timer.Dispose();
            }), null, interval, interval);
        }

        class HostTicker : Ticker
        {
            Timer timer;
            protected override void EnableTimer() => timer = new Timer(_ => SendSignals(), null, 16, 16);
            protected override void DisableTimer() => timer?.Dispose();
        }
    }

    /// <summary>The app's file store: nothing is ever cached in it, as nothing renders images here.</summary>
    class EmptyStore : IIsolatedStorageFile
    {
        public Task CreateDirectoryAsync(string path) => Task.CompletedTask;
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(false);
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(false);
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(DateTimeOffset.MinValue);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(new MemoryStream());
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new MemoryStream());
    }

    class SystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// An empty dictionary, where the platforms fill it with the Device.Styles entries.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    class PhoneInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }
}
