// Stand-in for the Android device: the members of Mono.Android and Android.Support that FenleNixApp.Droid calls.
// Activities run on the device stand-in's UI loop; files live under its --data folder; toasts and
// started VIEW intents are printed on its text screen.
using System;
using System.IO;

namespace Android.OS
{
    /// <summary>
    /// Android types reduced to what the app calls, with results printed or kept on disk.
    /// </summary>
    public class Bundle { }
    public class PersistableBundle { }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearWhenTaskReset = 0x80000, GrantReadUriPermission = 0x1 }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public string Action { get; }
        public Type Component { get; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }

        public Intent(string action) { Action = action; }
        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
    }

    public class Context
    {
        /// <summary>The app's external files folder: files/TYPE under the device's data folder.</summary>
        public Java.IO.File GetExternalFilesDir(string type)
        {
            string path = Path.Combine(Android.Device.DataDir, "files", type ?? "");
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        public virtual void StartActivity(Intent intent) => Android.Device.StartActivity(intent);
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Application : Android.Content.Context
    {
        public static Android.Content.Context Context { get; } = new Application();
    }

    public class Activity : Android.Content.Context
    {
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }
        public virtual void OnCreate(Android.OS.Bundle savedInstanceState, Android.OS.PersistableBundle persistentState) { }
        protected virtual void OnResume() { }
        public virtual void OnBackPressed() { }

        /// <summary>What Android does to start an activity: create, then resume.</summary>
        internal void Start()
        {
            OnCreate(null);
            OnResume();
        }
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration) => new Toast(text);
        /// <summary>
        /// Only the text is printed; the context and the duration are ignored here, unlike Android,
        /// which shows the toast for a short or long time.
        /// </summary>
        public void Show() => Android.Device.Print("TOAST: " + text);
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;
        internal Uri(string text) { this.text = text; }
        public override string ToString() => text;
    }
}

namespace Android.Support.V4.Content
{
    public static class FileProvider
    {
        /// <summary>content://AUTHORITY/ and the file's path under the external files folder, whose
        /// first folder is the name given in the provider's paths (fxfiles).</summary>
        public static Android.Net.Uri GetUriForFile(Android.Content.Context context, string authority, Java.IO.File file)
        {
            string root = Path.GetFullPath(Path.Combine(Android.Device.DataDir, "files"));
            string full = Path.GetFullPath(file.Path);
            if (!full.StartsWith(root + Path.DirectorySeparatorChar))
                throw new ArgumentException("Failed to find configured root that contains " + full);
            return new Android.Net.Uri("content://" + authority + "/" + Path.GetRelativePath(root, full).Replace(Path.DirectorySeparatorChar, '/'));
        }
    }
}

namespace Java.IO
{
    public class File
    {
        public string Path { get; }
        public File(string path) { Path = path; }
        /// <summary>
        /// No permission is changed; the result only tells whether the path exists, unlike Java,
        /// which returns whether the permission change succeeded.
        /// </summary>
        public bool SetReadable(bool readable) => System.IO.File.Exists(Path) || Directory.Exists(Path);
    }
}

// Namespaces FenleNixApp.Droid names in usings and does not use.
namespace Android.Graphics.Drawables { static class Namespace { } }
namespace Android.Media { static class Namespace { } }
namespace Android.Provider { static class Namespace { } }
namespace Android.Runtime { static class Namespace { } }
namespace Android.Views { static class Namespace { } }
namespace Java.Security { static class Namespace { } }
