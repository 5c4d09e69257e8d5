/*
 * Builds a segment's plain text through the visitor calls: each Text element appends its value,
 * and each Tag adds nothing, so "Hello <1>world</1>" yields "Hello world".
 */
using System.Text;
using Sdl.LanguagePlatform.Core;

namespace DradeDor
{
    /// <summary>
    /// Collects the text of a segment as its elements are visited.
    /// </summary>
    public class ListTranslationProviderElementVisitor : ISegmentElementVisitor
    {
        private StringBuilder _plainText = new StringBuilder();

        public ListTranslationProviderElementVisitor(ListTranslationOptions options)
        {
        }

        public string PlainText
        {
            get { return _plainText.ToString(); }
        }

        /// <summary>
        /// Call Reset before visiting another segment, or its text is appended after the previous
        /// one's.
        /// </summary>
        public void Reset()
        {
            _plainText.Clear();
        }

        public void VisitText(Text text)
        {
            _plainText.Append(text.Value);
        }

        public void VisitTag(Tag tag)
        {
        }
    }
}
