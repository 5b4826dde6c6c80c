/*
 * Extension methods that add or replace a query parameter, read the query into a dictionary, and
 * split the path into segments. The add-or-replace method rewrites the string form of the URI and
 * parses the result into a new Uri.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace QuasaDex.Misc.Core.ExtensionMethods
{
    public static class UriExtensionMethods
    {
        /// <summary>
        /// A null url gives null, and a null key or value returns the url unchanged; otherwise
        /// AbsoluteUri is read, so the Uri must be absolute.
        /// </summary>
        public static Uri AddOrReplaceQueryParameter(this Uri url, string key, string value)
        {
            if (url == null)
            {
                return null;
            }
            if (key == null || value == null)
            {
                return url;
            }

            return new Uri(AddOrReplaceQueryParameter(url.AbsoluteUri, key, value));
        }

        private static string AddOrReplaceQueryParameter(string url, string key, string value)
        {
            if (url.Contains("?" + key + "=") || url.Contains("&" + key + "="))
            {
                // The key is inserted into the pattern unescaped, so regex metacharacters in it
                // change the match; all occurrences of the key are replaced, empty values too,
                // and a fragment stays.
                return Regex.Replace(url, "([?&]" + key + ")=[^?&#]*", "$1=" + value);
            }
            else
            {
                // The new parameter goes before the fragment.
                var fragment = url.Contains("#") ? url.Substring(url.IndexOf('#')) : string.Empty;
                url = url.Substring(0, url.Length - fragment.Length);
                return url + (url.Contains("?") ? "&" : "?") + key + "=" + value + fragment;
            }
        }

        public static Dictionary<string, string> GetParameters(this Uri url)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            // Uri.Query keeps its leading '?', so the split gives an empty first part and the
            // query second; with no query there is one part, and the result is null rather than an
            // empty dictionary.
            string[] urlParts = url.Query.Split(new char[] { '?' });
            if (urlParts.Length == 2)
            {
                string query = urlParts[1];
                string[] keyValuePairs = query.Split(new char[] { '&' });
                foreach (string keyValuePair in keyValuePairs)
                {
                    // Pairs without '=' or with more than one '=', such as "flag" or "a=b=c", are
                    // skipped.
                    string[] keyValue = keyValuePair.Split(new char[] { '=' });
                    if (keyValue.Length == 2)
                    {
                        string key = Uri.UnescapeDataString(keyValue[0]);
                        string value = Uri.UnescapeDataString(keyValue[1]);
                        // A repeated key, e.g. "?a=1&a=2", keeps its last value.
                        result[key] = value;
                    }
                }
            }
            else
            {
                result = null;
            }

            return result;
        }

        public static IList<string> GetPaths(this Uri url)
        {
            string absolutePath = url.AbsolutePath;
            string[] pathComponents = absolutePath.Split('/');
            // Empty segments from leading, trailing or doubled slashes drop out, so "/a//b/" gives
            // ["a", "b"]; the segments are not unescaped.
            return pathComponents.Where(path => path != string.Empty).ToList();
        }
    }
}
