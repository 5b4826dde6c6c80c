/*
 * Plugin entry point registering the Android messaging service for its core interface.
 */
using QuasaDex.Notifications.Firebase.Core;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace QuasaDex.Notifications.Firebase.Droid
{
	public class Plugin : IMvxPlugin
	{
		public void Load()
		{
			// Created once, on first resolve, then shared.
			Mvx.LazyConstructAndRegisterSingleton<INMFirebaseCloudMessagingService, NMFirebaseCloudMessagingService>();
		}
	}
}
