/*
 * Error codes that serialize to JSON as the string in each EnumMember attribute, via
 * StringEnumConverter, not as numbers.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ObriVex.Core
{
	/// <summary>
	/// Without this converter Json.NET writes ordinals, so inserting a member mid-list would shift
	/// every later number.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	[DataContract]
	public enum ErrorCode
	{
		[EnumMember(Value = "AccessDenied")]
		AccessDenied,

		[EnumMember(Value = "InvalidEmail")]
		InvalidEmail,

		[EnumMember(Value = "NotConfirmed")]
		NotConfirmed,

		[EnumMember(Value = "InvalidRequest")]
		InvalidRequest,

		/// <summary>
		/// The wire value is lowercase snake case, invalid_grant, unlike the member name, so
		/// matching a response needs this exact string.
		/// </summary>
		[EnumMember(Value = "invalid_grant")]
		InvalidGrant,

		[EnumMember(Value = "InternalError")]
		InternalError,

		[EnumMember(Value = "NoActionPending")]
		NoActionPending,

		[EnumMember(Value = "InvalidDate")]
		InvalidDate,

		[EnumMember(Value = "CustomerNotFound")]
		CustomerNotFound,

		[EnumMember(Value = "AlreadyRegisteredEmail")]
		AlreadyRegisteredEmail,

		// The plasticcard or other loyaltycard number is not valid
		[EnumMember(Value = "LoyaltyCardNumberInvalid")]
		LoyaltyCardNumberInvalid,

		[EnumMember(Value = "LimitReached")]
		LimitReached,

		[EnumMember(Value = "YearlyLimitReached")]
		YearlyLimitReached,

		[EnumMember(Value = "AlreadyRegisteredLoyaltyCard")]
		AlreadyRegisteredLoyaltyCard,

		// The token has expired
		[EnumMember(Value = "Expired")]
		Expired,

		[EnumMember(Value = "PasswordPolicyViolated")]
		PasswordPolicyViolated,

		/// <summary>
		/// Also lowercase on the wire: unauthorized, not Unauthorized.
		/// </summary>
		[EnumMember(Value = "unauthorized")]
		Unauthorized,

		[EnumMember(Value = "InvalidCharacter")]
		InvalidCharacter,

		[EnumMember(Value = "BannedEmail")]
		BannedEmail
	}
}
