/*
 * Parses the query of the provider's URI once, at construction, and gives each setting out by
 * name, with "" for any setting that is absent.
 */
using System;
using System.Collections.Specialized;
using System.Web;

namespace DradeDor
{
    /// <summary>
    /// The provider's settings, kept in the query of the provider's URI. A setting left out reads as "".
    /// </summary>
    public class ListTranslationOptions
    {
        private NameValueCollection _settings;

        public ListTranslationOptions(Uri uri)
        {
            // ParseQueryString skips the leading "?" and URL-decodes names and values, so
            // phone=%2B49 reads back as +49.
            _settings = HttpUtility.ParseQueryString(uri.Query);
        }

        public string Phone { get { return Get("phone"); } }
        public string Engine { get { return Get("engine"); } }
        public string Sourcelangcode { get { return Get("sourcelangcode"); } }
        public string Targetlangcode { get { return Get("targetlangcode"); } }
        public string Useglossary { get { return Get("useglossary"); } }
        public string Password { get { return Get("password"); } }
        public string Leadingprompt { get { return Get("leadingprompt"); } }

        private string Get(string name)
        {
            // A name given twice reads as its values joined by commas, as NameValueCollection's
            // indexer joins them.
            return _settings[name] ?? "";
        }
    }
}
