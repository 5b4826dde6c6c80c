/*
 * Super summer detail style: normal or highlighted.
 */
namespace ObriVex.Core
{
	public enum SuperSummerDetailType
	{
		Normal,
		Highlighted
	}
}
