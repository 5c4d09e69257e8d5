// Stand-in for the host's API: segments, their elements and tokens, as the plug-in uses them.
// The host program is not rebuilt here; this holds only what the plug-in and the example call.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Sdl.LanguagePlatform.Core;
using Sdl.LanguagePlatform.Core.Tokenization;

namespace Sdl.Core.Globalization
{
    public enum ConfirmationLevel
    {
        /// <summary>
        /// Only Draft is declared here, while the library's ConfirmationLevel also has further
        /// levels such as Translated.
        /// </summary>
        Draft
    }
}

namespace Sdl.LanguagePlatform.Core
{
    public class LanguagePair
    {
        public LanguagePair(CultureInfo sourceCulture, CultureInfo targetCulture)
        {
            SourceCulture = sourceCulture;
            TargetCulture = targetCulture;
        }

        public CultureInfo SourceCulture { get; private set; }
        public CultureInfo TargetCulture { get; private set; }
    }

    public class Segment
    {
        public Segment() : this(null) { }

        public Segment(CultureInfo culture)
        {
            Culture = culture;
            Elements = new List<SegmentElement>();
        }

        public CultureInfo Culture { get; private set; }
        public List<SegmentElement> Elements { get; private set; }
        public List<Token> Tokens { get; set; }

        public void Add(string text)
        {
            Elements.Add(new Text(text));
        }

        public void Add(SegmentElement element)
        {
            Elements.Add(element);
        }

        public Segment Duplicate()
        {
            Segment copy = new Segment(Culture);
            copy.Elements.AddRange(Elements);
            copy.Tokens = Tokens;
            return copy;
        }

        /// <summary>
        /// The text, with each tag in its markup: &lt;1&gt;, &lt;/1&gt;, &lt;2/&gt;
        /// </summary>
        public override string ToString()
        {
            return string.Concat(Elements.Select(e => e.ToString()));
        }
    }

    public abstract class SegmentElement
    {
        public abstract void AcceptSegmentElementVisitor(ISegmentElementVisitor visitor);
    }

    public class Text : SegmentElement
    {
        public Text(string value)
        {
            Value = value;
        }

        public string Value { get; set; }

        public override void AcceptSegmentElementVisitor(ISegmentElementVisitor visitor)
        {
            visitor.VisitText(this);
        }

        public override string ToString()
        {
            return Value;
        }
    }

    public enum TagType
    {
        Start,
        End,
        Standalone
    }

    public class Tag : SegmentElement
    {
        public Tag(TagType type, string tagId)
        {
            Type = type;
            TagID = tagId;
        }

        public TagType Type { get; private set; }
        public string TagID { get; private set; }

        public override void AcceptSegmentElementVisitor(ISegmentElementVisitor visitor)
        {
            visitor.VisitTag(this);
        }

        public override string ToString()
        {
            return Type == TagType.End ? "</" + TagID + ">" : "<" + TagID + (Type == TagType.Standalone ? "/>" : ">");
        }
    }

    public interface ISegmentElementVisitor
    {
        void VisitText(Text text);
        void VisitTag(Tag tag);
    }

    public class SegmentRange
    {
        /// <summary>
        /// This stub drops its arguments, while the library's SegmentRange keeps them as its From
        /// and Into positions.
        /// </summary>
        public SegmentRange(int index, int from, int into)
        {
        }
    }
}

namespace Sdl.LanguagePlatform.Core.Tokenization
{
    public class Token
    {
        public SegmentRange Span { get; set; }
    }

    public class SimpleToken : Token
    {
        /// <summary>
        /// The text is dropped here, unlike the library's SimpleToken, which keeps it.
        /// </summary>
        public SimpleToken(string text)
        {
        }
    }
}
