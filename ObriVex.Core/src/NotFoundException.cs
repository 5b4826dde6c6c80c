/*
 * Reportable exception that is never shown as an alert; its debug message fills a localized format
 * string with the exception's Message.
 */
namespace ObriVex.Core
{
	using QuasaDex.Resources.Core;

	public class NotFoundException : LUReportableException
	{
		#region Constructors

		public NotFoundException(): base()
		{
		}

		/// <summary>
		/// The email argument goes to the base constructor unchanged.
		/// </summary>
		public NotFoundException(string email): base(email)
		{
		}

		#endregion

		#region Properties

		public override string AlertMessage
		{
			get { return NMResources.GetString("NotFoundExceptionMessageTitle"); }
		}

		public override string DebugMessage
		{
			get {
				return string.Format(NMResources.GetString("NotFoundExceptionMessageDebugMessage"), Message);
			}
		}

		public override bool ShouldShowAlertMessage
		{
			get { return false; }
		}
		#endregion
	}
}
