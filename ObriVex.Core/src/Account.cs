namespace ObriVex.Core
{
	using System;
	using Newtonsoft.Json;

	// Personal data shared by Customer, UserAccount and UnregisteredUserAccount.
	public abstract class Account : LUModel
	{
		// Never null: Customer's opt-ins read through it, and an account rebuilt from navigation
		// parameters loses the object.
		protected UserPreferences _userPreferences = new UserPreferences();

		public string Email { get; set; }

		public string FirstName { get; set; }

		public string LastName { get; set; }

		[JsonIgnore]
		public string FullName
		{
			get { return string.Format("{0} {1}", FirstName, LastName).Trim(); }
		}

		[JsonConverter(typeof(DateTimeConverter))]
		public DateTime DateOfBirth { get; set; }

		[JsonConverter(typeof(GenderEnumConverter))]
		public Gender Gender { get; set; }

		public bool TermsOfUseAccepted { get; set; }

		public bool EmailVerified { get; set; }

		public UserPreferences UserPreferences
		{
			get { return _userPreferences; }
			set { _userPreferences = value; }
		}

		public override string ToString()
		{
			return string.Format("[Account: Email={0}, FirstName={1}, LastName={2}, DateOfBirth={3:yyyy-MM-dd}, Gender={4}]", Email, FirstName, LastName, DateOfBirth, Gender);
		}
	}
}
