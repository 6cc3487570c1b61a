using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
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
        private static readonly StringWriter output = new StringWriter();
        private static readonly Host.Program host = Start();

        private static Host.Program Start()
        {
            Host.Program program = new Host.Program(output);
            program.LoadPlugins(System.AppDomain.CurrentDomain.BaseDirectory);
            return program;
        }

        /// <summary>
        /// Runs the host's commands, waits for the history requests they start, and returns what
        /// the host printed since the last run.
        /// </summary>
        public static string Run(params string[] commands)
        {
            lock (output)
                output.GetStringBuilder().Clear();
            foreach (string command in commands)
                host.Execute(command);
            host.WaitRequests();
            lock (output)
                return output.ToString();
        }

        /// <summary>
        /// Waits up to ten seconds for the condition; returns whether it holds.
        /// </summary>
        public static bool Until(System.Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 10000)
                Thread.Sleep(20);
            return condition();
        }

        /// <summary>
        /// What the host has printed since the last run.
        /// </summary>
        public static string Printed()
        {
            lock (output)
                return output.ToString();
        }

        /// <summary>
        /// Waits until the host has printed each text since the last run, and returns what it
        /// printed.
        /// </summary>
        public static string WaitFor(params string[] texts)
        {
            string printed = null;
            Until(() => texts.All((printed = Printed()).Contains));
            foreach (string text in texts)
                Assert.Contains(text, printed);
            return printed;
        }

        /// <summary>
        /// The ClOrdID of the first order that the printed text says the host sent.
        /// </summary>
        public static string OrderId(string printed)
        {
            return Regex.Match(printed, @"Order (H\d+) sent").Groups[1].Value;
        }

        /// <summary>
        /// Sends an order and waits for its execution report; returns its ClOrdID.
        /// </summary>
        public static string Order(string command, string report)
        {
            string id = OrderId(Run(command));
            WaitFor("report " + id + " " + report);
            return id;
        }

        /// <summary>
        /// Runs the commands, then waits for the text as WaitFor does.
        /// </summary>
        public static string RunUntil(string text, params string[] commands)
        {
            Run(commands);
            return WaitFor(text);
        }
    }
}
