using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The example host, started once for all tests: each provider registers itself with
    /// ProviderManager once per process, so every test drives the same host and providers.
    /// </summary>
    internal static class TestHost
    {
        public static readonly StringWriter Output = new StringWriter();
        private static readonly Host.Program host = Start();

        private static Host.Program Start()
        {
            Host.Program program = new Host.Program(Output);
            program.LoadPlugins(System.AppDomain.CurrentDomain.BaseDirectory);
            return program;
        }

        /// <summary>
        /// Runs the host's commands, waits for the history requests they start, and returns what
        /// the host printed since the last run.
        /// </summary>
        public static string Run(params string[] commands)
        {
            lock (Output)
                Output.GetStringBuilder().Clear();
            foreach (string command in commands)
                host.Execute(command);
            host.WaitRequests();
            lock (Output)
                return Output.ToString();
        }

        /// <summary>
        /// Waits until the host has printed the text since the last run, and returns what it
        /// printed.
        /// </summary>
        public static string WaitFor(string text)
        {
            string output = "";
            Stopwatch watch = Stopwatch.StartNew();
            while (!output.Contains(text) && watch.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(20);
                lock (Output)
                    output = Output.ToString();
            }
            Assert.Contains(text, output);
            return output;
        }
    }
}
