namespace ObriVex.Core
{
	// Data collected by the registration steps and posted to the backend.
	public class UnregisteredUserAccount : Account
	{
		public string Password { get; set; }
	}
}
