using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using MvvmCross.Plugins.File;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Data.Core.Caching;
using QuasaDex.Data.Core.FileSystem;
using QuasaDex.Data.Core.UserPreferences;
using QuasaDex.LazyLoading.Core;
using QuasaDex.Misc.Core.Backup;
using QuasaDex.Misc.Core.Logging;
using QuasaDex.MvvmCross.Core;
using QuasaDex.Network.Core.BasicAuth;
using QuasaDex.Network.Core.DataTransferMonitor;
using QuasaDex.Network.Core.Http;
using QuasaDex.Notifications.Core;
using QuasaDex.Notifications.Core.PushNotifications;
using Xunit;

namespace ObriVex.Tests
{
    // The Mvx container is static, so every test class using it shares this collection.
    [Collection("Mvx")]
    public class QuasaDexCoreTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "QuasaDexCoreTests", Guid.NewGuid().ToString("N"));
        private readonly IMvxMessenger _messenger = new MvxMessengerHub();
        private readonly MvxFileStore _fileStore;

        public QuasaDexCoreTests()
        {
            MvxSimpleIoCContainer.Initialize();
            _fileStore = new MvxFileStore(_root);
            Mvx.RegisterSingleton<IMvxMessenger>(_messenger);
            Mvx.RegisterSingleton<IMvxFileStore>(_fileStore);
            Mvx.RegisterSingleton<IQuasaDexLoggingService>(new QuasaDexLoggingService());
        }

        public void Dispose()
        {
            if (Directory.Exists(_root))
                Directory.Delete(_root, true);
        }

        #region NMApp / NMNotificationApp

        private class TestAppStart : IMvxAppStart
        {
            public void Start(object hint = null)
            {
            }
        }

        private class TestApp : NMNotificationApp
        {
            public readonly TestAppStart AppStart = new TestAppStart();
            public readonly List<string> Calls = new List<string>();

            protected override IMvxAppStart CreateAppStart() => AppStart;
            protected override void OnAppFinishedLaunching() => Calls.Add("launched");
            protected override void OnAppWillEnterForeground() => Calls.Add("foreground");
            protected override void OnAppDidEnterBackground() => Calls.Add("background");

            protected override void OnNotification(string title, bool appWasInForeground, NMNotificationType type, string actionIdentifier, IDictionary<string, string> userInfo)
            {
                Calls.Add(string.Join("|", title, appWasInForeground, type, actionIdentifier, userInfo["deal"]));
            }
        }

        [Fact]
        public void NMApp_RegistersAppStartAndRunsEachHookOnItsLifecycleMessage()
        {
            var app = new TestApp();
            app.Initialize();

            Assert.Same(app.AppStart, Mvx.Resolve<IMvxAppStart>());
            _messenger.Publish(new NMAppWillFinishLaunchingMessage(this));
            _messenger.Publish(new NMAppFinishedLaunchingMessage(this));
            _messenger.Publish(new NMAppDidEnterBackgroundMessage(this));
            _messenger.Publish(new NMAppWillEnterForegroundMessage(this));

            Assert.Equal(new[] { "launched", "background", "foreground" }, app.Calls);
        }

        [Fact]
        public void NMNotificationApp_HandsNotificationMessageToOnNotification()
        {
            var app = new TestApp();
            app.Initialize();

            _messenger.Publish(new NMNotificationMessage(this, "Deal", false, NMNotificationType.Push, "open",
                new Dictionary<string, string> { { "deal", "7" } }));

            Assert.Equal(new[] { "Deal|False|Push|open|7" }, app.Calls);
        }

        #endregion

        #region NMFileCacheService

        private string WriteSourceFile(string name, int length)
        {
            Directory.CreateDirectory(_root);
            var path = Path.Combine(_root, name);
            File.WriteAllText(path, new string('x', length - 1) + name[0]);
            return path;
        }

        [Fact]
        public async Task FileCache_KeepsFindsAndRemovesEntries()
        {
            var cache = new NMFileCacheService(_fileStore);
            var source = WriteSourceFile("a.png", 10);

            cache.PutObject("key-a", source);
            cache.PutObject("key-b", WriteSourceFile("b.png", 10));

            Assert.True(cache.TryGetObject("key-a", out var storePath));
            Assert.Equal(File.ReadAllText(source), File.ReadAllText(_fileStore.NativePath(storePath)));
            Assert.True(File.Exists(source));
            Assert.False(cache.TryGetObject("key-c", out var missingPath));
            Assert.Null(missingPath);

            Assert.True(cache.TryRemoveObject("key-a"));
            Assert.False(cache.TryGetObject("key-a", out _));
            Assert.False(cache.TryRemoveObject("key-a"));
            Assert.True(cache.TryGetObject("key-b", out _));

            await cache.ClearAsync();
            Assert.False(cache.TryGetObject("key-b", out _));
        }

        [Fact]
        public async Task FileCache_TrimRemovesOldestEntriesDownToTheLimit()
        {
            var cache = new NMFileCacheService(_fileStore) { MaxCacheSizeInMegabytes = 1100f / (1024 * 1024) };
            var now = DateTime.UtcNow;
            foreach (var (key, age) in new[] { ("new", 1), ("old", 30), ("mid", 10) })
            {
                cache.PutObject(key, WriteSourceFile(key + ".png", 500));
                cache.TryGetObject(key, out var storePath);
                File.SetLastWriteTimeUtc(_fileStore.NativePath(storePath), now.AddMinutes(-age));
            }

            await cache.TrimAsync();

            Assert.False(cache.TryGetObject("old", out _));
            Assert.True(cache.TryGetObject("mid", out _));
            Assert.True(cache.TryGetObject("new", out _));
        }

        #endregion

        #region Lazy loading chain

        private class GatedHandler : HttpMessageHandler
        {
            public readonly TaskCompletionSource<bool> Gate = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            public readonly List<HttpRequestMessage> Requests = new List<HttpRequestMessage>();

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                lock (Requests)
                    Requests.Add(request);
                await Gate.Task;
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("image of " + request.RequestUri.AbsolutePath) };
            }
        }

        private class SingleClientPool : INMHttpClientPool
        {
            private readonly HttpClient _httpClient;
            public SingleClientPool(HttpMessageHandler handler) => _httpClient = new HttpClient(handler);
            public HttpClient GetOrCreateHttpClient(string identifier, HttpMessageHandler httpMessageHandler) => _httpClient;
        }

        private class NoBackupService : INMBackupService
        {
            public void SetSkipBackupAttribute(string filename, bool skipBackup)
            {
            }
        }

        private class TextImageLoadingService : INMImageLoadingService<string>
        {
            public Task<string> LoadImage(string filePath, NMImageSize size, CancellationToken cancellationToken) => Task.FromResult(File.ReadAllText(filePath));
        }

        private class DiskFileSystemService : INMFileSystemService
        {
            public DateTime GetLastWriteTime(string absolutePath) => File.GetLastWriteTime(absolutePath);
        }

        private class UnusedScalingService : INMImageScalingService
        {
            public Task ScaleImage(string inAbsoluteFilePath, string outAbsoluteFilePath, NMImageSize outSize, CancellationToken cancellationToken) => throw new NotSupportedException();
        }

        private class TestLazyLoadingService : AbstractCachingNMLazyLoadingService<string, object>
        {
            public TestLazyLoadingService(INMImageCache<string> cache) => Cache = cache;
            protected override INMImageCache<string> Cache { get; }
            protected override void PrepareImageViewForLoadRequest(object imageView, int loadRequestIdentifier) { }
            protected override void PrepareImageViewForLoadRequestCancellation(object imageView) { }
            protected override NMImageSize GetSizeOfImageView(object imageView) => new NMImageSize();
            protected override void AssignImageToImageView(string image, object imageView, int loadRequestIdentifier = 0) { }
        }

        private NMImageDownloadingService RegisterImageServices(GatedHandler handler, NMDataTransferMonitorService dataTransferMonitor)
        {
            var downloadingService = new NMImageDownloadingService(_fileStore, new NoBackupService(), dataTransferMonitor,
                new SingleClientPool(handler), new NMBasicAuthService());
            Mvx.RegisterSingleton<INMImageDownloadingService>(downloadingService);
            Mvx.RegisterSingleton<INMImageLoadingService<string>>(new TextImageLoadingService());
            Mvx.RegisterSingleton<INMBackupService>(new NoBackupService());
            Mvx.RegisterSingleton<INMFileCacheService>(new NMFileCacheService(_fileStore));
            Mvx.RegisterSingleton<INMFileSystemService>(new DiskFileSystemService());
            Mvx.RegisterSingleton<INMImageScalingService>(new UnusedScalingService());
            return downloadingService;
        }

        [Fact]
        public async Task ImageDownload_CollapsesConcurrentRequestsAndSendsInlineCredentialsAsBasicAuth()
        {
            var handler = new GatedHandler();
            var dataTransferMonitor = new NMDataTransferMonitorService();
            var downloadingService = RegisterImageServices(handler, dataTransferMonitor);
            var url = new Uri("https://user:secret@images.test/a.png");

            var first = downloadingService.GetUrlContentsAsync(url, CancellationToken.None);
            var second = downloadingService.GetUrlContentsAsync(url, CancellationToken.None);
            Assert.True(dataTransferMonitor.IsTransferringData);
            handler.Gate.SetResult(true);
            var paths = await Task.WhenAll(first, second);

            var request = Assert.Single(handler.Requests);
            Assert.Equal("https://images.test/a.png", request.RequestUri.AbsoluteUri);
            Assert.Equal("Basic dXNlcjpzZWNyZXQ=", request.Headers.Authorization.ToString());
            Assert.Equal(paths[0], paths[1]);
            Assert.Equal("image of /a.png", File.ReadAllText(paths[0]));
            Assert.False(dataTransferMonitor.IsTransferringData);
        }

        [Fact]
        public async Task CachingLazyLoading_DownloadsOnMissAndAnswersFromDiskCacheOnHit()
        {
            var handler = new GatedHandler();
            handler.Gate.SetResult(true);
            RegisterImageServices(handler, new NMDataTransferMonitorService());
            var service = new TestLazyLoadingService(new NMScalingDiskImageCache<string> { SaveScaledImages = false });
            var url = new Uri("https://images.test/b.png");

            var downloaded = await service.LoadCachedImageAsync(url);
            var cached = await service.LoadCachedImageAsync(url);

            Assert.Equal("image of /b.png", downloaded);
            Assert.Equal(downloaded, cached);
            Assert.Single(handler.Requests);
        }

        [Fact]
        public async Task LazyLoading_ViewReRequestedWhileLoading_NewerLoadCanStillBeJoined()
        {
            var handler = new GatedHandler();
            RegisterImageServices(handler, new NMDataTransferMonitorService());
            var service = new TestLazyLoadingService(new NMScalingDiskImageCache<string> { SaveScaledImages = false });
            var imageView = new object();
            var newUrl = new Uri("https://images.test/new.png");

            var earlier = service.LoadImageAsync(new Uri("https://images.test/old.png"), imageView);
            var newer = service.LoadImageAsync(newUrl, imageView);
            // the earlier load is cancelled by the newer request; its end is handled on the pool
            await earlier;
            await Task.Delay(200);

            Assert.Same(newer, service.LoadImageAsync(newUrl, imageView));
            handler.Gate.SetResult(true);
            await newer;
        }

        #endregion

        #region AbstractNMPushNotificationService

        private class MemoryPreferences : INMUserPreferencesService
        {
            private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
            public string GetString(string key) => _values.TryGetValue(key, out var value) ? value : null;
            public void PutString(string key, string value) => _values[key] = value;
            public bool GetBool(string key) => GetBool(key, false);
            public bool GetBool(string key, bool defaultValue) => _values.TryGetValue(key, out var value) ? bool.Parse(value) : defaultValue;
            public void PutBool(string key, bool value) => _values[key] = value.ToString();
        }

        private class RecordingPushBackend : INMPushBackendService
        {
            public readonly List<string> Calls = new List<string>();
            public bool Fail;

            public Task RegisterPushIdentifier(string pushIdentifier) => Record("register " + pushIdentifier);
            public Task UnregisterPushIdentifier(string pushIdentifier) => Record("unregister " + pushIdentifier);

            private Task Record(string call)
            {
                Calls.Add(call);
                return Fail ? Task.FromException(new HttpRequestException("backend down")) : Task.CompletedTask;
            }
        }

        private class TestPushService : AbstractNMPushNotificationService
        {
            public string PlatformToken = "t1";

            public TestPushService(INMUserPreferencesService userPreferencesService, IMvxMessenger messenger)
                : base(userPreferencesService, messenger)
            {
            }

            public override NMNotificationAuthorizationStatus AuthorizationStatus => NMNotificationAuthorizationStatus.GrantedPlatformAuthorization;

            protected override void StartPushRegistrationFlow() => OnPushRegistrationFlowDidSucceedWithPushIdentifier(PlatformToken);
        }

        // Register resumes inside the flow's completion, before the finished flow is cleared; yielding lets
        // the next Register start a new flow, as it does when the app calls it from a later lifecycle event.
        private static async Task Register(TestPushService service, bool forceReregisterWithSameToken = false)
        {
            await service.Register(forceReregisterWithSameToken);
            await Task.Yield();
        }

        [Fact]
        public async Task PushService_RegistersNewTokensAndUnregistersThroughBackend()
        {
            var backend = new RecordingPushBackend();
            Mvx.RegisterSingleton<INMPushBackendService>(backend);
            var messages = new List<string>();
            _messenger.Subscribe<NMRemoteNotificationRegistrationFinishedMessage>(m => messages.Add("registered " + m.RegisteredPushIdentifier), MvxReference.Strong);
            _messenger.Subscribe<NMRemoteNotificationUnregistrationFinishedMessage>(m => messages.Add("unregistered"), MvxReference.Strong);
            var service = new TestPushService(new MemoryPreferences(), _messenger);

            await Register(service);
            await Register(service);
            await Register(service, true);
            service.PlatformToken = "t2";
            await Register(service);
            Assert.True(service.IsRegistered);
            await service.Unregister();
            await service.Unregister();

            Assert.Equal(new[] { "register t1", "register t1", "register t2", "unregister t2" }, backend.Calls);
            Assert.Equal(new[] { "registered t1", "registered t1", "registered t2", "unregistered" }, messages);
            Assert.False(service.IsRegistered);
            Assert.Null(service.RegisteredPushIdentifier);
        }

        [Fact]
        public async Task PushService_KeepsTokenUnregisteredWhenBackendFailsAndRetriesNextTime()
        {
            var backend = new RecordingPushBackend { Fail = true };
            Mvx.RegisterSingleton<INMPushBackendService>(backend);
            var service = new TestPushService(new MemoryPreferences(), _messenger);

            await Assert.ThrowsAsync<HttpRequestException>(() => Register(service));
            Assert.Null(service.RegisteredPushIdentifier);

            backend.Fail = false;
            await Register(service);

            Assert.Equal(new[] { "register t1", "register t1" }, backend.Calls);
            Assert.Equal("t1", service.RegisteredPushIdentifier);
        }

        #endregion
    }
}
