/*
 * Opens the mail application; takes no arguments and returns nothing.
 */
namespace ObriVex.Core
{
	public interface IOpenMailApplicationService
	{
		void OpenMailApplication();
	}
}
