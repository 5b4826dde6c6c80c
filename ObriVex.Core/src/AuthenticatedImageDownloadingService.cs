/*
 * Downloads images through the base downloading service, but hands out its HTTP client only after
 * passing it through the decorator service. Whatever the base class reads through the overridden
 * property gets the decorated client, and the decoration is applied again on every read.
 */
using QuasaDex.LazyLoading.Core;
using System.Net.Http;
using MvvmCross.Plugins.File;
using QuasaDex.Misc.Core.Backup;
using QuasaDex.Network.Core.DataTransferMonitor;
using QuasaDex.Network.Core.Http;
using QuasaDex.Network.Core.BasicAuth;

namespace ObriVex.Core
{
  public class AuthenticatedImageDownloadingService : NMImageDownloadingService
  {
    private readonly IHttpClientDecoratorService _httpClientDecoratorService;

    public AuthenticatedImageDownloadingService(
      IMvxFileStore fileStore,
      INMBackupService backupService,
      INMDataTransferMonitorService dataTransferMonitorService, 
      INMHttpClientPool httpClientPool, 
      INMBasicAuthService basicAuthService, 
      IHttpClientDecoratorService httpClientDecoratorService) 
      : base(fileStore, backupService, dataTransferMonitorService, httpClientPool, basicAuthService)
    {
      _httpClientDecoratorService = httpClientDecoratorService;
    }

    protected override HttpClient HttpClient
    {
      get
      {
        // The base property supplies the pooled client; the decorator receives it and returns the
        // client actually used.
        var httpClient = base.HttpClient;
        return _httpClientDecoratorService.Decorate(httpClient);
      }
    }
  }
}
