/*
 * Drives the plug-in as the host would: each test finds the factory by its attribute, points
 * MTCLIENT_URL at a local HTTP service and gets an en-US to de-DE direction from a dradedor URI.
 * The static constructor starts the bracketing translation service once on a free loopback port,
 * and most tests use it. Two tests instead use a listener of their own or a port with nothing
 * behind it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using DradeDor;
using Sdl.LanguagePlatform.Core;
using Sdl.LanguagePlatform.TranslationMemory;
using Sdl.LanguagePlatform.TranslationMemoryApi;
using Xunit;

// The tests of one class run one after another, so each may point MTCLIENT_URL where it needs.
public class ListTranslationProviderTests
{
    /// <summary>
    /// Static field initializers run before the static constructor body, so Service already holds
    /// its port when Start binds it.
    /// </summary>
    static readonly string Service = "http://127.0.0.1:" + FreePort();
    static readonly SearchSettings Normal = new SearchSettings { Mode = SearchMode.NormalSearch };

    static ListTranslationProviderTests()
    {
        TranslationService.Program.Start(Service);
    }

    /// <summary>
    /// Binding port 0 makes the system choose an unused port, read back from the endpoint; the
    /// listener stops at once so an HTTP listener can bind that port.
    /// </summary>
    static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// When url is null, the shared service is used. Each call also checks that the factory accepts
    /// the dradedor scheme and rejects http.
    /// </summary>
    static ITranslationProviderLanguageDirection Direction(string url = null, string query = "sourcelangcode=en&targetlangcode=de")
    {
        Environment.SetEnvironmentVariable("MTCLIENT_URL", url ?? Service);
        // Single, unlike the example's First, fails if the assembly holds no factory type or more
        // than one.
        Type type = typeof(Common).Assembly.GetTypes().Single(t => t.IsDefined(typeof(TranslationProviderFactoryAttribute), false));
        ITranslationProviderFactory factory = (ITranslationProviderFactory)Activator.CreateInstance(type);
        Uri uri = new Uri("dradedor://list/?" + query);
        Assert.True(factory.SupportsTranslationProviderUri(uri));
        Assert.False(factory.SupportsTranslationProviderUri(new Uri("http://list/?" + query)));
        return factory.CreateTranslationProvider(uri).GetTranslationProviderLanguageDirection(new LanguagePair(new CultureInfo("en-US"), new CultureInfo("de-DE")));
    }

    static Segment Tagged(Tag start, Tag end)
    {
        Segment segment = new Segment(new CultureInfo("en-US"));
        segment.Add("Hello ");
        segment.Add(start);
        segment.Add("world");
        segment.Add(end);
        return segment;
    }

    static string Translation(SearchResults results)
    {
        return Assert.Single(results).MemoryTranslationUnit.TargetSegment.ToString();
    }

    [Fact]
    public void SearchSegment_PlacesTheSourceTagsIntoTheTranslation()
    {
        Tag start = new Tag(TagType.Start, "1"), end = new Tag(TagType.End, "1");
        SearchResult result = Assert.Single(Direction().SearchSegment(Normal, Tagged(start, end)));
        Segment target = result.MemoryTranslationUnit.TargetSegment;
        Assert.Equal(TranslationUnitOrigin.MachineTranslation, result.MemoryTranslationUnit.Origin);
        // The service prefixes the query's target code, de, and returns the tag markup unchanged.
        Assert.Equal("[de] Hello <1>world</1>", target.ToString());
        // Same proves the translation reuses the source's own Tag objects, at positions 1 and 3
        // around the Text "world".
        Assert.Same(start, target.Elements[1]);
        Assert.Same(end, target.Elements[3]);
    }

    [Fact]
    public void BatchSearches_AnswerEachSegment_AndNullForMaskedOnes()
    {
        ITranslationProviderLanguageDirection direction = Direction();
        Segment a = new Segment(), b = new Segment();
        a.Add("one");
        b.Add("two");
        TranslationUnit ta = new TranslationUnit { SourceSegment = a }, tb = new TranslationUnit { SourceSegment = b };
        // The masked calls pass true, false, so their second entry must be null, while the
        // unmasked calls answer both segments.
        SearchResults[][] all =
        {
            direction.SearchSegments(Normal, new[] { a, b }),
            direction.SearchSegmentsMasked(Normal, new[] { a, b }, new[] { true, false }),
            direction.SearchTranslationUnits(Normal, new[] { ta, tb }),
            direction.SearchTranslationUnitsMasked(Normal, new[] { ta, tb }, new[] { true, false })
        };
        Assert.All(all, results => Assert.Equal("[de] one", Translation(results[0])));
        Assert.Equal("[de] two", Translation(all[0][1]));
        Assert.Equal("[de] two", Translation(all[2][1]));
        Assert.Null(all[1][1]);
        Assert.Null(all[3][1]);
    }

    [Fact]
    public void SearchText_TranslatesTheText()
    {
        Assert.Equal("[de] Good morning", Translation(Direction().SearchText(Normal, "Good morning")));
    }

    [Fact]
    public void SearchSegment_FallsBackToTheUntaggedTarget_WhenTheTranslationLacksASourceTag()
    {
        // This listener answers its one request with "Hallo <1>Welt", so the source's </1> is
        // missing from the translation.
        string url = "http://127.0.0.1:" + FreePort();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(url + "/");
        listener.Start();
        listener.BeginGetContext(ar =>
        {
            HttpListenerResponse response = listener.EndGetContext(ar).Response;
            byte[] body = Encoding.UTF8.GetBytes("{\"data\":[\"Hallo <1>Welt\"]}");
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }, null);
        Segment target = Assert.Single(Direction(url).SearchSegment(Normal, Tagged(new Tag(TagType.Start, "1"), new Tag(TagType.End, "1")))).MemoryTranslationUnit.TargetSegment;
        listener.Stop();
        // With a tag lost, the whole answer, markup included, comes back as one Text element
        // rather than Tag objects.
        Assert.Equal("Hallo <1>Welt", target.ToString());
        Assert.IsType<Text>(Assert.Single(target.Elements));
    }

    [Fact]
    public void NoRequest_WithoutALanguageCode_OrForAConcordanceSearch()
    {
        // Nothing listens on this freed port. The results show that without targetlangcode the
        // translation is "", and that a concordance search gives no result at all.
        string closed = "http://127.0.0.1:" + FreePort();
        Assert.Equal("", Translation(Direction(closed, "sourcelangcode=en").SearchText(Normal, "Good morning")));
        Assert.Empty(Direction(closed).SearchText(new SearchSettings { Mode = SearchMode.ConcordanceSearch }, "Good morning"));
    }

    [Fact]
    public void SearchSegmentsMasked_RejectsNullSegmentsAndAMaskOfTheWrongLength()
    {
        ITranslationProviderLanguageDirection direction = Direction();
        Assert.Throws<ArgumentNullException>(() => direction.SearchSegmentsMasked(Normal, null, new bool[0]));
        Assert.Throws<ArgumentException>(() => direction.SearchSegmentsMasked(Normal, new[] { new Segment() }, new bool[2]));
    }

    [Fact]
    public void Common_DecodesEntities_AndStripsTagMarkup()
    {
        Assert.Equal("<a> & \"b\" 'c'", Common.escapeTarget("&lt;a&gt; &amp; &quot;b&quot; &#39;c&#39;"));
        // The pattern <[^>]*> removes every bracketed run, so <1>, </1> and <2/> all go.
        Assert.Equal("Hello world", Common.StripTags("Hello <1>world</1><2/>"));
    }
}
