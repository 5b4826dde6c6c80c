/*
 * Decides whether snowflakes should be shown; takes no arguments.
 */
namespace ObriVex.Core
{
	public interface ISnowFlakeService
	{
		bool ShouldShowSnowFlakes();
	}
}
