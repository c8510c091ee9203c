using System;
using System.Diagnostics;
using System.IO;

namespace FenleNix.Tests
{
    /// <summary>
    /// Runs the app on the device stand-in in its own process, as a start from the launcher would,
    /// with a script of typed touches; returns what the screen printed.
    /// </summary>
    public static class Device
    {
        public static string NewDataDir() => Directory.CreateTempSubdirectory("fx-device-").FullName;

        public static string Run(string dataDir, string script, bool tablet = false)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "DeviceLauncher.dll"));
            start.ArgumentList.Add("--data");
            start.ArgumentList.Add(dataDir);
            if (tablet) start.ArgumentList.Add("--tablet");
            using var process = Process.Start(start);
            process.StandardInput.Write(script.Replace("\r", ""));
            process.StandardInput.Close();
            var error = process.StandardError.ReadToEndAsync();
            string output = process.StandardOutput.ReadToEnd();
            if (!process.WaitForExit(120000)) process.Kill();
            return output + error.Result;
        }

        /// <summary>The screen printed after the last command that starts with the text given.</summary>
        public static string After(this string output, string command)
        {
            int at = output.LastIndexOf("> " + command, StringComparison.Ordinal);
            if (at < 0) throw new InvalidOperationException($"'{command}' was not run:\n{output}");
            int next = output.IndexOf("\n> ", at + 2, StringComparison.Ordinal);
            return next < 0 ? output.Substring(at) : output.Substring(at, next - at);
        }
    }
}
