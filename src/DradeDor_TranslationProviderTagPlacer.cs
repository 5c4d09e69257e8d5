using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Sdl.LanguagePlatform.Core;

namespace DradeDor
{
    /// <summary>
    /// Places the tags of a source segment into its translation, found by the markup that Segment.ToString() writes
    /// </summary>
    public class DradeDor_TranslationProviderTagPlacer
    {
        private Dictionary<string, Tag> _tags = new Dictionary<string, Tag>();

        public DradeDor_TranslationProviderTagPlacer(Segment source)
        {
            foreach (Tag tag in source.Elements.OfType<Tag>())
            {
                _tags[tag.ToString()] = tag;
            }
        }

        /// <summary>
        /// Whether every tag of the source stands in the translation
        /// </summary>
        public bool CheckTarget(string target)
        {
            return _tags.Keys.All(target.Contains);
        }

        /// <summary>
        /// The translation as a segment, with the source's tags where their markup stands
        /// </summary>
        public Segment GetTaggedSegment(string target)
        {
            Segment segment = new Segment();
            foreach (string part in Regex.Split(target, "(<[^>]*>)"))
            {
                Tag tag;
                if (_tags.TryGetValue(part, out tag))
                {
                    segment.Add(tag);
                }
                else if (part != "")
                {
                    segment.Add(part);
                }
            }
            return segment;
        }
    }
}
