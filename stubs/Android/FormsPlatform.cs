// Stand-in for Xamarin.Forms' Android platform on the device stand-in: Forms.Init sets the platform
// services (RuntimePlatform "Android", Phone or Tablet idiom) and one UI thread; LoadApplication makes
// the app current. No rendering and no layout.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(Android.Content.Context activity, Android.OS.Bundle bundle)
        {
            Device.PlatformServices = new DevicePlatformServices();
            // The idiom comes from the --tablet flag, whereas Xamarin.Forms on Android picks it
            // from the screen's smallest width.
            Device.SetIdiom(Android.Device.Tablet ? TargetIdiom.Tablet : TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
        }
    }

    class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    class DevicePlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !Android.Device.Ui.IsUiThread;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Always Light, whereas Android reports the system's night mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public void BeginInvokeOnMainThread(Action action) => Android.Device.Ui.Post(_ => action(), null);
        /// <summary>
        /// This ticker is never enabled, so Forms animations do not advance, unlike on Android.
        /// </summary>
        public Ticker CreateTicker() => new NoTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        /// <summary>
        /// Every named size is 14 here, while Android gives each NamedSize its own size.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Color GetNamedColor(string name) => Color.Default;
        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => await new HttpClient().GetStreamAsync(uri, cancellationToken);
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        /// <summary>
        /// Only prints the URI, where Android would start a view intent for it.
        /// </summary>
        public void OpenUriAction(Uri uri) => Android.Device.Print("OPEN URI: " + uri);
        public void StartTimer(TimeSpan interval, Func<bool> callback) =>
            Task.Delay(interval).ContinueWith(_ => BeginInvokeOnMainThread(() => { if (callback()) StartTimer(interval, callback); }));
        public void QuitApplication() { }
        /// <summary>
        /// Always a zero size, since nothing is measured; Android measures the native view.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));
    }

    class NoTicker : Ticker
    {
        protected override void EnableTimer() { }
        protected override void DisableTimer() { }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        /// <summary>
        /// The application's MainPage is never turned into native views, unlike in Xamarin.Forms.
        /// </summary>
        protected void LoadApplication(Application application) => global::Android.Device.Load(application);
    }
}

namespace Android
{
    /// <summary>
    /// The device's one UI thread: work posted from any thread runs here in order. Async void
    /// handlers count as running until they end, so the device can tell when a step is done.
    /// </summary>
    public sealed class UiLoop : SynchronizationContext
    {
        readonly Queue<Action> queue = new Queue<Action>();
        int operations;
        Thread thread;

        public bool IsUiThread => Thread.CurrentThread == thread;

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (queue)
            {
                queue.Enqueue(() => d(state));
                Monitor.PulseAll(queue);
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsUiThread) { d(state); return; }
            using var done = new ManualResetEventSlim();
            Post(_ => { try { d(state); } finally { done.Set(); } }, null);
            done.Wait();
        }

        public override void OperationStarted() => Interlocked.Increment(ref operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref operations);
        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs posted work on this thread until nothing is queued and no handler is
        /// running, or all that runs waits on the user; then waits a moment more for stragglers.</summary>
        public void RunUntilIdle(Func<bool> waitingOnUser, Action afterEach, int timeoutMs = 20000)
        {
            thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            DateTime quietSince = DateTime.UtcNow;
            while (DateTime.UtcNow < end)
            {
                Action next = null;
                lock (queue)
                {
                    if (queue.Count == 0) Monitor.Wait(queue, 20);
                    if (queue.Count > 0) next = queue.Dequeue();
                }
                if (next != null)
                {
                    try { next(); }
                    catch (Exception ex) { Device.Print("CRASH: " + ex.GetBaseException().Message); }
                    afterEach();
                    quietSince = DateTime.UtcNow;
                    continue;
                }
                bool busy = Volatile.Read(ref operations) > 0 && !waitingOnUser();
                if (busy) quietSince = DateTime.UtcNow;
                else if ((DateTime.UtcNow - quietSince).TotalMilliseconds > 60) return;
            }
        }
    }
}
