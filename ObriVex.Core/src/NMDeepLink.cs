/*
 * Holds a single Uri, which ToString embeds in a bracketed description.
 */
using System;

namespace ObriVex.Core
{
	public class NMDeepLink
	{
		public Uri Uri { get; set; }

		public override string ToString()
		{
			return string.Format("[NMDeepLink: Uri={0}]", Uri);
		}
	}
}
