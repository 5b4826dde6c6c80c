/*
 * Push platforms serialized as IOS and ANDROID.
 */
using System.Runtime.Serialization;

namespace ObriVex.Core
{
	public enum PushNotificationEnvironment
	{
		[EnumMember(Value = "IOS")]
		iOS,
		[EnumMember(Value = "ANDROID")]
		Android
	}
}
