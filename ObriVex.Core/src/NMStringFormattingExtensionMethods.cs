/*
 * Splits text marked up with square-bracket tags into plain and tagged pieces. Each tag, opening
 * or closing, toggles between untagged and tagged, and the text between two tags is labelled with
 * the name of the later tag.
 */
using System;
using System.Collections.Generic;

namespace ObriVex.Core
{
    /// <summary>
    /// Extension methods for tag-based formatting of strings
    /// </summary>
    public static class NMStringFormattingExtensionMethods
    {
        const char TagStartCharacter = '[';
        const char TagEndCharacter = ']';
        const string ClosingTagPrefix = "/";

        public static IList<NMFormattedStringComponent> GetFormattedComponents(this string formattedText)
        {
            List<NMFormattedStringComponent> components = new List<NMFormattedStringComponent>();
            int currentIndex = 0;
            bool isTagged = false;
            string tagContent = null;
            // Worked example: "a[b]c[/b]d" yields "a" untagged, "c" with format "b", and "d"
            // untagged.
            while (true)
            {
                int indexOfTagStart = formattedText.IndexOf(TagStartCharacter, currentIndex);
                if (indexOfTagStart == -1)
                {
                    break;
                }

                int indexOfTagEnd = formattedText.IndexOf(TagEndCharacter, indexOfTagStart + 1);

                var length = indexOfTagEnd - (indexOfTagStart + 1);

                if (indexOfTagEnd != -1)
                {
                    // Because tagContent is overwritten here before the preceding text is added, a
                    // tagged run takes its format from the tag that ends it, with any leading
                    // slash removed.
                    tagContent = formattedText.Substring(indexOfTagStart + 1, length);
                    if (tagContent.StartsWith(ClosingTagPrefix, StringComparison.Ordinal))
                    {
                        tagContent = tagContent.Substring(1);
                    }
                }

                var text = formattedText.Substring(currentIndex, indexOfTagStart - currentIndex);
                // Empty runs, as between "[b][/b]", add nothing but still flip isTagged.
                if (text.Length > 0)
                {
                    if (!isTagged)
                    {
                        components.Add(new NMFormattedStringComponent(text));
                    }
                    else
                    {
                        components.Add(new NMFormattedStringComponent(text, tagContent));
                    }
                }

                isTagged = !isTagged;

                // With no closing bracket, scanning stops at the unmatched '[', so that bracket
                // and everything after it are kept as text.
                if (indexOfTagEnd == -1)
                {
                    currentIndex = indexOfTagStart;
                    break;
                }

                currentIndex = indexOfTagEnd + 1;
            }

            // Add rest of the string if any is left
            if (currentIndex < formattedText.Length)
            {
                // The remainder is added untagged even when a tag was left open.
                var text = formattedText.Substring(currentIndex);
                components.Add(new NMFormattedStringComponent(text));
            }

            return components;
        }
    }
}
