/*
 * Holds a success flag, a count and a message list; Messages stays null until something sets it.
 */
using System.Collections.Generic;


namespace ObriVex.Core
{
	public class TopRewardProductCountResponse
	{
        public TopRewardProductCountResponse()
        {
        }

        public bool Success { get; set; }
        public int Count { get; set; }
        public IList<string> Messages { get; set; }

    }
}
