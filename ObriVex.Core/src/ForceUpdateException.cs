/*
 * Reportable exception with no overrides; it relies entirely on base behaviour.
 */
namespace ObriVex.Core
{
	using QuasaDex.Resources.Core;

	public class ForceUpdateException : LUReportableException
	{
		#region Constructor

		public ForceUpdateException()
		{
		}

		#endregion
	}
}
