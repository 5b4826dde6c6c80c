/*
 * Turns network failures into a single backend-unavailable navigation. For a WebException,
 * JsonParseException, HttpRequestException or AggregateException, ProcessException publishes a
 * deep-link message whose URI path depends on the platform. It also sets a flag so later failures
 * publish nothing. SynchronizationCompleted clears that flag and announces completion, so the next
 * failure can show the screen again.
 */
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core.Device;
using System.Net;
using QuasaDex.MvvmCross.Core;
using System.Net.Http;

namespace ObriVex.Core
{
	public class ServiceAvailabilityProcessService : MvxNavigatingObject, IServiceAvailabilityProcessService
	{
		private readonly IMvxMessenger _messenger;

		private readonly QuasaDex.Misc.Core.Device.INMDeviceInfoService _deviceInfoService;

		private bool _isBackendUnavailableViewModelShown = false;

		public ServiceAvailabilityProcessService(IMvxMessenger messenger, QuasaDex.Misc.Core.Device.INMDeviceInfoService deviceInfoService)
		{
			_messenger = messenger;
			_deviceInfoService = deviceInfoService;
		}

		public void ProcessException(System.Exception e)
		{
			if (!_isBackendUnavailableViewModelShown)
			{
				// Other exception types are ignored and leave the flag unset.
				if (e is WebException || 
				    e is JsonParseException || 
				    e is HttpRequestException ||
				    e is AggregateException)
				{
					_isBackendUnavailableViewModelShown = true;
					_messenger.Publish(new DeepLinkOpenedMessage(this, new NMDeepLink()
					{
						Uri = new Uri("https://my.loyalty-app.example" + (_deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.iOS ? DeepLinkConstants.BackendUnavailablePathPattern : DeepLinkConstants.BackendUnavailablePathPatternAndroid))
					}));
				}
			}
		}

		public void SynchronizationCompleted()
		{
			_isBackendUnavailableViewModelShown = false;
			_messenger.Publish(new SynchronizationCompletedMessage(this));
		}

	}
}
