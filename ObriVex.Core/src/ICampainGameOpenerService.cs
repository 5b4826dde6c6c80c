/*
 * Opens each campaign game asynchronously and returns a string result per game.
 */
using System.Threading.Tasks;

namespace ObriVex.Core
{
	public interface ICampainGameOpenerService
	{
		Task<string> OpenGame ();

		Task<string> OpenBigMacRocksGame ();

		Task<string> OpenContestGame ();

		Task<string> OpenAdventGame ();

		Task<string> OpenEasterGame ();

		Task<string> OpenSchirmeSpannenGame ();
	}
}
