namespace ObriVex.Core
{
    /// <summary>
    /// Data service holding the user-related data in memory
    /// </summary>
    public class UserDataService : IUserDataService
    {
        /// <summary>
        /// Gets or sets the user account
        /// </summary>
        public UserAccount UserAccount { get; set; }
    }
}
