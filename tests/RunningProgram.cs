using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// One of the project's programs run as its own process: lines can be typed on its standard
    /// input, and what it prints is read in order.
    /// </summary>
    public sealed class RunningProgram : IDisposable
    {
        private Process process;
        private List<string> lines = new List<string>();
        private int next = 0;

        public RunningProgram(string name, params string[] environment)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, name + ".dll") + "\"");
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            for (int i = 0; i < environment.Length; i += 2)
            {
                info.Environment[environment[i]] = environment[i + 1];
            }
            process = Process.Start(info);
            process.OutputDataReceived += (sender, e) =>
            {
                lock (lines)
                {
                    if (e.Data != null) lines.Add(e.Data);
                    Monitor.PulseAll(lines);
                }
            };
            process.BeginOutputReadLine();
        }

        public void Type(string line)
        {
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        /// <summary>
        /// Waits for a printed line holding the text, after the line found last, and returns it.
        /// </summary>
        public string WaitFor(string text, int milliseconds = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            lock (lines)
            {
                while (true)
                {
                    for (; next < lines.Count; next++)
                    {
                        if (lines[next].Contains(text)) return lines[next++];
                    }
                    TimeSpan left = end - DateTime.Now;
                    if (left <= TimeSpan.Zero) throw new TimeoutException("not printed: " + text + "\n" + string.Join("\n", lines));
                    Monitor.Wait(lines, left);
                }
            }
        }

        /// <summary>
        /// Whether a line holding the text was printed.
        /// </summary>
        public bool Printed(string text)
        {
            lock (lines)
            {
                return lines.Exists(line => line.Contains(text));
            }
        }

        public void Dispose()
        {
            process.Kill(true);
            process.WaitForExit();
        }
    }
}
