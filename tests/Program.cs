/*
 * Runs this assembly's xUnit tests in-process and one at a time, optionally only the class named
 * by the first argument. It prints each failure with its message and stack trace, then the totals.
 * It exits with 0 only when at least one test passed and none failed.
 */
using System;
using System.Threading;
using Xunit;
using Xunit.Runners;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Runs every test of this assembly (or of the class named on the command line) and ends with "N passed, N failed".
    static class Program
    {
        static int Main(string[] args)
        {
            int iPassed = 0, iFailed = 0;
            // The runner reports completion on its own threads, so Main blocks on this event until
            // the completion callback sets it.
            var done = new ManualResetEvent(false);
            using (var runner = AssemblyRunner.WithoutAppDomain(typeof(Program).Assembly.Location))
            {
                // These counters are only read after the completion wait, so nothing else touches
                // them while tests run.
                runner.OnTestPassed = info => iPassed++;
                runner.OnTestFailed = info =>
                {
                    iFailed++;
                    Console.WriteLine("[FAIL] " + info.TestDisplayName + Environment.NewLine + info.ExceptionMessage + Environment.NewLine + info.ExceptionStackTrace);
                };
                runner.OnExecutionComplete = info => done.Set();
                // A first argument of "RulesTests" becomes the type filter "Tests.RulesTests";
                // with no argument the filter is null and every test runs.
                runner.Start(args.Length > 0 ? "Tests." + args[0] : null, parallel: false);
                done.WaitOne();
                // The completion callback can fire before the runner reports Idle, and disposing
                // an AssemblyRunner that is not idle throws, so this loop waits for the status as
                // well.
                while (runner.Status != AssemblyRunnerStatus.Idle)
                    Thread.Sleep(100);
            }
            Console.WriteLine(iPassed + " passed, " + iFailed + " failed");
            // A filter that matches no test gives 0 passed, 0 failed, which still exits with 1.
            return iFailed == 0 && iPassed > 0 ? 0 : 1;
        }
    }
}
