namespace ObriVex.Core
{
	// Account as the backend returns it after registration or a password reset.
	public class UserAccount : Account
	{
	}
}
