/*
 * Base for version services: platforms supply the version name and code, and this class builds a
 * display string and compares versions by name through VersionUtils.
 */
using System;

namespace QuasaDex.Misc.Core.Version
{
    public abstract class AbstractNMVersionService : INMVersionService
    {
        /// <summary>
        /// Example: name "2.1" with code "57" gives "2.1 (57)". A null, empty, zero or non-numeric
        /// code gives the name alone.
        /// </summary>
        public string CurrentVersionString {
            get {
				if (!string.IsNullOrEmpty(CurrentVersionCode))
				{
					try 
					{
						var versionCode = int.Parse (CurrentVersionCode);
						if (versionCode != 0) {
							return string.Format ("{0} ({1})", CurrentVersionName, versionCode);
						}
					} 
					catch (FormatException) 
					{					
					}
				}

				return CurrentVersionName;
            }
        }

        public abstract string CurrentVersionName { get; }

        public abstract string CurrentVersionCode { get; }

        public bool IsVersionNewerComparedToCurrentVersion(string versionToCompare)
        {
            var currentVersion = CurrentVersionName;
            return VersionUtils.IsVersionNewerComparedToCurrentVersion(currentVersion, versionToCompare);
        }
    }
}
