using System.Net;
using System.Text.RegularExpressions;

namespace DradeDor
{
    public class Common
    {
        /// <summary>
        /// Removes tag markup such as &lt;1&gt;, &lt;/1&gt; and &lt;2/&gt; from a string
        /// </summary>
        public static string StripTags(string text)
        {
            return Regex.Replace(text, "<[^>]*>", "");
        }

        /// <summary>
        /// Turns the character entities of a translation service's answer back into plain characters
        /// </summary>
        public static string escapeTarget(string text)
        {
            return WebUtility.HtmlDecode(text);
        }
    }
}
