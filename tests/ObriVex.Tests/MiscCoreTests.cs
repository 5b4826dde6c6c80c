using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.ExtensionMethods;
using QuasaDex.Misc.Core.Logging;
using QuasaDex.Misc.Core.Timer;
using Xunit;

namespace ObriVex.Tests
{
    // The Mvx container is static, so every test class using it shares this collection.
    [Collection("Mvx")]
    public class MiscCoreTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);

        public MiscCoreTests()
        {
            // NMTaskCollapser logs through NMLog, which resolves the logging service.
            MvxSimpleIoCContainer.Initialize();
            Mvx.RegisterSingleton<IQuasaDexLoggingService>(new QuasaDexLoggingService());
        }

        [Fact]
        public async Task TaskCollapser_SameKeyWhileRunning_SharesOneRun_AndRunsAgainAfterwards()
        {
            var collapser = new NMTaskCollapser<string>();
            var runs = 0;
            var gate = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            Func<Task<string>> runner = () => { Interlocked.Increment(ref runs); return gate.Task; };

            var first = collapser.RunCollapsed("url", runner);
            var second = collapser.RunCollapsed("url", runner);
            var other = collapser.RunCollapsed("other", runner);
            Assert.Equal(2, runs);

            gate.SetResult("content");
            Assert.Equal("content", await first);
            Assert.Equal("content", await second);
            Assert.Equal("content", await other);

            // Once finished, the key is free and the next call starts a fresh run.
            Assert.Equal("content", await collapser.RunCollapsed("url", runner));
            Assert.Equal(3, runs);
        }

        [Fact]
        public async Task TaskCollapser_CancellingOneCaller_LeavesTheSharedRunToTheOthers()
        {
            var collapser = new NMTaskCollapser<string>();
            var gate = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            using (var cts = new CancellationTokenSource())
            {
                var cancelled = collapser.RunCollapsed("url", () => gate.Task, cts.Token);
                var kept = collapser.RunCollapsed("url", () => gate.Task);

                cts.Cancel();
                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => cancelled);

                gate.SetResult("content");
                Assert.Equal("content", await kept);
            }
        }

        [Fact]
        public async Task TaskCollapser_FailedRun_ReachesEveryCaller_AndFreesTheKey()
        {
            var collapser = new NMTaskCollapser<string>();
            var gate = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            var first = collapser.RunCollapsed("url", () => gate.Task);
            var second = collapser.RunCollapsed("url", () => gate.Task);

            gate.SetException(new InvalidOperationException("download failed"));
            foreach (var task in new[] { first, second })
            {
                var error = await Assert.ThrowsAnyAsync<Exception>(() => task);
                Assert.IsType<InvalidOperationException>(error.GetBaseException());
            }

            Assert.Equal("retry", await collapser.RunCollapsed("url", () => Task.FromResult("retry")));
        }

        [Fact]
        public async Task Timer_FiresOnce_EvenWhenStartedAgainWhilePending()
        {
            var fired = 0;
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            var timer = new NMTimer(50, () => { Interlocked.Increment(ref fired); done.TrySetResult(true); });

            timer.Start();
            timer.Start();

            await done.Task.WaitAsync(Wait);
            await Task.Delay(200);
            Assert.Equal(1, fired);
        }

        [Fact]
        public async Task Timer_Cancelled_DoesNotFire_AndCanBeStartedAgain()
        {
            var fired = 0;
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            var timer = new NMTimer(100, () => { Interlocked.Increment(ref fired); done.TrySetResult(true); });

            timer.Start();
            timer.Cancel();
            await Task.Delay(300);
            Assert.Equal(0, fired);

            timer.Start();
            await done.Task.WaitAsync(Wait);
            Assert.Equal(1, fired);
        }

        [Theory]
        [InlineData("1.2.3", "1.2.4", true)]
        [InlineData("1.9", "1.10", true)]
        [InlineData("2.0", "1.9.9", false)]
        [InlineData("1.2", "1.2", false)]
        [InlineData("1.2", "1.2.1", true)]
        [InlineData("1.2.1", "1.2", false)]
        [InlineData("", "1.0", false)]
        [InlineData("1.0", null, false)]
        public void VersionUtils_IsNewer_ComparesNumericParts(string current, string compared, bool expected)
        {
            Assert.Equal(expected, VersionUtils.IsVersionNewerComparedToCurrentVersion(current, compared));
        }

        [Fact]
        public void VersionUtils_NonNumericPart_Throws()
        {
            Assert.Throws<FormatException>(() => VersionUtils.IsVersionNewerComparedToCurrentVersion("1.2b", "1.3"));
        }

        [Theory]
        [InlineData("https://app.example/confirm/abc/123", new[] { "confirm", "abc", "123" })]
        [InlineData("https://app.example/a//b/?x=1", new[] { "a", "b" })]
        [InlineData("https://app.example/", new string[0])]
        public void GetPaths_ReturnsNonEmptySegments(string url, string[] expected)
        {
            Assert.Equal(expected, new Uri(url).GetPaths());
        }

        [Fact]
        public void GetParameters_RepeatedKey_KeepsTheLastValue()
        {
            var parameters = new Uri("https://app.example/list?tag=a&tag=b&page=2").GetParameters();

            Assert.Equal("b", parameters["tag"]);
            Assert.Equal("2", parameters["page"]);
        }

        [Fact]
        public void AddOrReplaceQueryParameter_ReplacesAnEmptyValue()
        {
            var url = new Uri("https://app.example/list?token=&page=2").AddOrReplaceQueryParameter("token", "abc");

            Assert.Equal("https://app.example/list?token=abc&page=2", url.AbsoluteUri);
        }
    }
}
