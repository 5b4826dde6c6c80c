/*
 * Push notification state and flows: read-only flags report platform permission, registration and
 * its identifier; async methods start, refresh when needed, and delete the registration.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MvvmCross.Platform;
using QuasaDex.Network.Core;
using QuasaDex.Data.Core;
using Newtonsoft.Json.Linq;

namespace ObriVex.Core
{
	public interface IPushNotificationService
	{
		bool HasBeenOrCanBeGrantedPlatformPermission { get; }

		bool HasPlatformPermissionBeenGranted { get; }

		bool IsRegistered { get; }

		string RegisteredPushIdentifier { get; }

		Task StartPushRegistrationFlow ();

		Task UpdatePushRegistrationIfNecessary ();

		Task DeletePushRegistration ();
	}
}
