namespace ObriVex.Core
{
    /// <summary>
    /// Model for a string component extracted from a formatted string by extension method "GetFormattedComponents"
    /// </summary>
    public class NMFormattedStringComponent
    {
        public NMFormattedStringComponent(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Chains to the single-argument constructor, so Text is assigned twice; Format stays null
        /// only through that constructor.
        /// </summary>
        public NMFormattedStringComponent(string text, string format) : this(text)
        {
            Text = text;
            Format = format;
        }

        /// <summary>
        /// String content
        /// </summary>
        /// <value>The text.</value>
        public string Text { get; private set; }

        /// <summary>
        /// Text format-definition if this component is tagged. <c>null</c> if not tagged.
        /// </summary>
        /// <value>The format.</value>
        public string Format { get; private set; }
    }
}
