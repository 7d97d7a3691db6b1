/*
 * Profile values are single-bit flags, so they can be combined with bitwise OR.
 */
using System.Runtime.InteropServices;

namespace NetFwTypeLib;

[TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_PROFILE_TYPE2_")]
public enum NET_FW_PROFILE_TYPE2_
{
	NET_FW_PROFILE2_DOMAIN = 1,
	NET_FW_PROFILE2_PRIVATE = 2,
	NET_FW_PROFILE2_PUBLIC = 4,
	/// <summary>
	/// 0x7FFFFFFF sets every non-sign bit, so it includes 1, 2 and 4.
	/// </summary>
	NET_FW_PROFILE2_ALL = 0x7FFFFFFF
}
