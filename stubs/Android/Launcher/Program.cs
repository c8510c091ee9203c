// The device stand-in's launcher: runs the FenleNix app on the text device.
// Usage: dotnet run --project stubs/Android/Launcher -- [--data DIR] [--tablet]
using System;
using System.Reflection;

namespace DeviceLauncher
{
    static class Program
    {
        static int Main(string[] args) => Android.Device.Run(args, Assembly.Load("FenleNixApp.Droid"), Console.In, Console.Out);
    }
}
