/*
 * Account activity entry for expiring points. It always displays the points as negative and uses
 * the brick resource color. On Android it formats a date line from a resource template; on other
 * platforms the date string is empty.
 */
using System;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using MvvmCross.Platform;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class ExpiringPointsAccountActivityViewItem : AccountActivityViewItem
	{
		public ExpiringPointsAccountActivityViewItem () : base()
		{
		}

		#region overridden properties

		public override string PointsDisplayString
		{
			get
			{
				if (Points > 0)
				{
					// The getter writes the negated value back into Points, so 50 becomes -50
					// before the base class formats it.
					Points = -Points;
				}
				return base.PointsDisplayString;
			}
		}

		public override string DateDisplayString
		{
			get
			{
				if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Droid)
				{
					string template = NMResources.GetString("ExpiringPointsAccountActivityViewItem");
					return string.Format(template, Math.Abs(Points), Date.ToDotNotation());
				} else
				{
					return string.Empty;
				}
			}
		}

		public override int ColorHex
		{
			get
			{
				return NMResources.GetColor("brick").ARGB;
			}
		}

		#endregion
	}
}
