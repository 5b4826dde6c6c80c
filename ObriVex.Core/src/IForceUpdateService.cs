/*
 * Triggers a forced update if needed; the method decides whether one applies.
 */
using MvvmCross.Platform;

namespace ObriVex.Core
{
	public interface IForceUpdateService
	{
		void ForceUpdateIfNecessary ();
	}
}
