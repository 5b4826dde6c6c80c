/*
 * Request body for changing the account email, carrying the old password.
 */
namespace ObriVex.Core
{
    using System;

    public class MailUpdateModel : LUModel
	{
		public String OldPassword { get; set; }

		public String NewEmail { get; set; }
	}
}
