using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: TestFramework("Program.Tests.OneThreadTestFramework", "Program.Tests")]

namespace Program.Tests
{
    /// <summary>
    /// Runs every test on one thread of its own. Mono's WinForms marshals what is posted to its synchronization context
    /// (the licence connection's replies, for one) to one control, made on the thread that made the first control of the
    /// process; on any other thread (another of the pool's, or one that a cache refresh starts) what is posted waits
    /// forever. Forms, timers and message queues that a test leaves are then on the thread of the next test too.
    /// </summary>
    public class OneThreadTestFramework : XunitTestFramework
    {
        public OneThreadTestFramework(IMessageSink messageSink) : base(messageSink)
        {
        }

        protected override ITestFrameworkExecutor CreateExecutor(AssemblyName assemblyName)
        {
            return new Executor(assemblyName, SourceInformationProvider, DiagnosticMessageSink);
        }

        private class Executor : XunitTestFrameworkExecutor
        {
            public Executor(AssemblyName assemblyName, ISourceInformationProvider sourceInformationProvider, IMessageSink diagnosticMessageSink)
                : base(assemblyName, sourceInformationProvider, diagnosticMessageSink)
            {
            }

            protected override async void RunTestCases(IEnumerable<IXunitTestCase> testCases, IMessageSink executionMessageSink, ITestFrameworkExecutionOptions executionOptions)
            {
                using (Runner runner = new Runner(TestAssembly, testCases, DiagnosticMessageSink, executionMessageSink, executionOptions))
                {
                    await runner.RunAsync();
                }
            }
        }

        private class Runner : XunitTestAssemblyRunner
        {
            public Runner(ITestAssembly testAssembly, IEnumerable<IXunitTestCase> testCases, IMessageSink diagnosticMessageSink,
                IMessageSink executionMessageSink, ITestFrameworkExecutionOptions executionOptions)
                : base(testAssembly, testCases, diagnosticMessageSink, executionMessageSink, executionOptions)
            {
            }

            protected override async Task<RunSummary> RunTestCollectionsAsync(IMessageBus messageBus, CancellationTokenSource cancellationTokenSource)
            {
                using (MaxConcurrencySyncContext oneThread = new MaxConcurrencySyncContext(1))
                {
                    TaskCompletionSource<RunSummary> done = new TaskCompletionSource<RunSummary>();
                    oneThread.Post(async state =>
                    {
                        try
                        {
                            // The control that WinForms posts through is made here, not on a thread that a test's code starts.
                            RuntimeHelpers.RunClassConstructor(typeof(WindowsFormsSynchronizationContext).TypeHandle);
                            done.SetResult(await base.RunTestCollectionsAsync(messageBus, cancellationTokenSource));
                        }
                        catch (System.Exception ex)
                        {
                            done.SetException(ex);
                        }
                    }, null);
                    return await done.Task;
                }
            }
        }
    }
}
