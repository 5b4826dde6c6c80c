/*
 * Tells whether versionToCompare is newer than currentVersion by comparing their dot-separated
 * parts as integers. Null, empty or identical strings count as not newer.
 */
using System;

namespace QuasaDex.Misc.Core
{
    public static class VersionUtils
    {
        public static bool IsVersionNewerComparedToCurrentVersion(string currentVersion, string versionToCompare)
        {
            if (string.IsNullOrEmpty(currentVersion) || string.IsNullOrEmpty(versionToCompare) || currentVersion.Equals(versionToCompare))
            {
                return false;
            }

            var currentVersionParts = currentVersion.Split('.');
            var versionToCompareParts = versionToCompare.Split('.');

            for (var i = 0; i < currentVersionParts.Length; i++)
            {
                if (i >= versionToCompareParts.Length)
                {
                    break;
                }

                var currentPart = currentVersionParts[i];
                var compareToPart = versionToCompareParts[i];

                // Each compared part must parse as an int or int.Parse throws; "01" and "1" count
                // as equal, and "1.10" is newer than "1.2".
                var currentPartAsNumber = int.Parse(currentPart);
                var compareToPartAsNumber = int.Parse(compareToPart);

                if (compareToPartAsNumber == currentPartAsNumber)
                {
                    continue;
                }

                return compareToPartAsNumber > currentPartAsNumber;
            }

            // When all shared parts are equal, the longer version is newer: "1.2.1" is newer than
            // "1.2", but "1.2" is not newer than "1.2.0".
            return versionToCompareParts.Length > currentVersionParts.Length;
        }
    }
}
