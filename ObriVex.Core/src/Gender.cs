/*
 * Maps salutations to their serialized MALE, FEMALE and NONE values.
 */
using System.Runtime.Serialization;

namespace ObriVex.Core
{
	public enum Gender
	{
		[EnumMember(Value = "MALE")]
		Sir,
		[EnumMember(Value = "FEMALE")]
		Mrs,
		[EnumMember(Value = "NONE")]
		None
	}
}
