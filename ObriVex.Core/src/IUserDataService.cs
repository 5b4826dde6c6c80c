namespace ObriVex.Core
{
    /// <summary>
    /// Data service for the user-related data
    /// </summary>
    public interface IUserDataService
    {
        /// <summary>
        /// Gets or sets the user account
        /// </summary>
        UserAccount UserAccount { get; set; }
    }
}
