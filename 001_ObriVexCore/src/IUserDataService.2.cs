namespace ObriVex.Core
{
	public interface IUserDataService
	{
		/// <summary>
		/// Holds the current account.
		/// </summary>
		UserAccount UserAccount { get; set; }
	}
}
