/*
 * Three independent opt-in flags; each defaults to false until assigned.
 */
namespace ObriVex.Core
{
	public class UserPreferences
	{
		public bool GeneralOptin { get; set; }

		public bool PromotionsOptin { get; set; }

		public bool PrivateDataOptin { get; set; }
	}
}
