using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Sdl.Core.Globalization;
using Sdl.LanguagePlatform.Core;
using Sdl.LanguagePlatform.Core.Tokenization;
using Sdl.LanguagePlatform.TranslationMemory;
using Sdl.LanguagePlatform.TranslationMemoryApi;

namespace DradeDor
{
    /// <summary>
    /// Implementation of TranslationMemoryApi.ITranslationProviderLanguageDirection
    /// </summary>
    public class ListTranslationProviderLanguageDirection : ITranslationProviderLanguageDirection
    {
        private ListTranslationProvider _provider;
        private LanguagePair _languageDirection;
        private ListTranslationOptions _options;
        ListTranslationProviderElementVisitor _visitor;
        List<List<string>> listTrans;
        MTClient mtClient;
        /// <summary>
        /// Initializes a new instance of the <see cref="ListTranslationProviderLanguageDirection"/> class.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="languages">The languages.</param>
        public ListTranslationProviderLanguageDirection(ListTranslationProvider provider, LanguagePair languages)
        {
            // Each language direction owns its own client, and every normal search makes one
            // request through it.
            mtClient = new MTClient();
            // store creating provider
            _provider = provider;

            // store language direction
            _languageDirection = languages;

            // save options (easer access)
            _options = _provider.Options;

            // Built once from the provider's options and reused for every segment searched.
            _visitor = new ListTranslationProviderElementVisitor(_options);
        }

        #region ITranslationProviderLanguageDirection Members

        /// <summary>
        /// The source language as set in the constructor.
        /// </summary>
        public CultureInfo SourceLanguage
        {
            get { return _languageDirection.SourceCulture; }
        }

        /// <summary>
        /// The target language as set in the constructor.
        /// </summary>
        public CultureInfo TargetLanguage
        {
            get { return _languageDirection.TargetCulture; }
        }


        /// <summary>
        /// Getter for its ListTranslationProvider.
        /// </summary>
        public ITranslationProvider TranslationProvider
        {
            get { return _provider; }
        }

        /// <summary>
        /// Main search method: Searches for a translation of a segment
        /// </summary>
        /// <param name="settings">Search settings</param>
        /// <param name="segment">Segment to search</param>
        /// <returns>A set of search results</returns>
        public SearchResults SearchSegment(SearchSettings settings, Segment segment)
        {
            // The visitor is shared by all calls on this instance, so state from the previous
            // segment is cleared before this one is visited.
            _visitor.Reset();
            foreach (SegmentElement element in segment.Elements)
            {
                element.AcceptSegmentElementVisitor(_visitor);
            }
            SearchResults results = new SearchResults();
            // The results keep their own copy of the source, separate from the caller's segment.
            results.SourceSegment = segment.Duplicate();

            Segment target = new Segment(_languageDirection.TargetCulture);
            string plaintext = _visitor.PlainText;
            // The string form of the segment, tags included, is what goes to the MT service.
            string taggedtext = segment.Duplicate().ToString();
            string cleandmttext = Common.StripTags(plaintext).Trim();

                

            // Only a normal search calls the MT service; any other mode returns an empty set, so
            // concordance searches through SearchText get no hits.
            if (settings.Mode == SearchMode.NormalSearch)
            {
                // This writes into the caller's settings object, so the cap of 3 stays after the
                // call returns.
                settings.MaxResults = 3;
                // Retrieve translation from MT provider
                listTrans = mtClient.get_TUlist(_options.Phone, _options.Engine, taggedtext, _options.Sourcelangcode, _options.Targetlangcode, _options.Useglossary, _options.Password,_options.Leadingprompt);
                if (listTrans.Count >= 1)
                {
                    //for each TU
                    foreach (List<string> list in listTrans)
                    {
                        // A new Segment for each entry, so results never share a target object.
                        target = new Segment(_languageDirection.TargetCulture);
                        // Each entry is a [source, translation] pair; index 1 holds the escaped
                        // translation.
                        target.Add(list[1]);
                        results.Add(CreateMTResult(segment, target, taggedtext, list[1])); // <-- mt suggestions
                    }
                }
                else
                {
                    target.Add("");//nothing for this one
                    results.Add(CreateMTResult(segment, target, taggedtext, "")); // <-- mt suggestions
                }
            }

            return results;
        }

        /// <summary>
        /// Private method for creating a search result from a given search string and translation
        /// </summary>
        /// <param name="searchSegment">Search string</param>
        /// <param name="translation">Translation</param>
        /// <returns>Search result</returns>
        private SearchResult CreateSearchResult(Segment searchSegment, Segment translation, string sourceSegment, bool formattingPenalty, string contentPenalty)
        {
            TranslationUnit translationUnit = new TranslationUnit();
            Segment source = new Segment();
            source.Add(sourceSegment);
            translationUnit.SourceSegment = source;
            translationUnit.TargetSegment = translation;
            // No store sits behind these units; the token is built from the unit's hash code and
            // an empty Guid.
            translationUnit.ResourceId = new PersistentObjectToken(translationUnit.GetHashCode(), Guid.Empty);
            int baseScore = 100;

            // Marked as a memory match with a base score of 100, unlike the MT results below.
            translationUnit.Origin = TranslationUnitOrigin.TM;
            SearchResult result = new SearchResult(translationUnit);
            result.ScoringResult = new ScoringResult();
            result.ScoringResult.BaseScore = baseScore;
            if (formattingPenalty)
            {
                translationUnit.ConfirmationLevel = ConfirmationLevel.Draft;
                // formatting differences have been found, penalty applies
                Penalty penalty = new Penalty(PenaltyType.MissingFormatting, 1);
                result.ScoringResult.ApplyPenalty(penalty);
            }
            else if ((int.Parse(contentPenalty) <= 100))
            {
                // The penalty is the distance from 100, e.g. "85" gives 15 and "-5" gives 105;
                // values above 100 add no penalty.
                int scorevalue = 100 - int.Parse(contentPenalty);
                translationUnit.ConfirmationLevel = ConfirmationLevel.Draft;
                Penalty penalty = new Penalty(PenaltyType.TextReplacement, scorevalue);
                result.ScoringResult.ApplyPenalty(penalty);
            }
            else
            {
                //penalty is unknown - nothing happens
            }
            return result;
        }

        /// <summary>
        /// Private method for creating a machine translation search result, placing the source tags into the translation where possible
        /// </summary>
        /// <param name="searchSegment">Segment that was searched</param>
        /// <param name="targetSegment">Untagged target segment</param>
        /// <param name="sourcestring">Source text</param>
        /// <param name="targetstring">Translated text</param>
        /// <returns>Search result</returns>
        private SearchResult CreateMTResult(Segment searchSegment, Segment targetSegment, string sourcestring, string targetstring)
        {
            TranslationUnit translationUnit = new TranslationUnit();
            Segment source = searchSegment.Duplicate();
            // The placer works on a copy of the source, so placing tags never changes the caller's
            // segment.
            DradeDor_TranslationProviderTagPlacer placer = new DradeDor_TranslationProviderTagPlacer(source);

            translationUnit.SourceSegment = source;
            // When the source tags cannot be placed into the translation, the plain target segment
            // is used.
            if (placer.CheckTarget(targetstring))
            {
                // A duplicate, so the result holds no segment that the placer still references.
                translationUnit.TargetSegment = placer.GetTaggedSegment(targetstring).Duplicate();
            }
            else
            {
                // use the untagged string instead of tagged string output
                translationUnit.TargetSegment = targetSegment; 
            }
            translationUnit.ResourceId = new PersistentObjectToken(translationUnit.GetHashCode(), Guid.Empty);
            translationUnit.Origin = TranslationUnitOrigin.MachineTranslation;
            // MT suggestions start at score 0 and are always Draft, unlike the memory results
            // built above.
            int baseScore = 0;
            SearchResult result = new SearchResult(translationUnit);
            result.ScoringResult = new ScoringResult();
            result.ScoringResult.BaseScore = baseScore;
            translationUnit.ConfirmationLevel = ConfirmationLevel.Draft;
            return result;
        }

        public bool CanReverseLanguageDirection
        {
            // Only the direction given in the constructor is served.
            get { return false; }
        }

        /// <summary>
        /// Search method for a set of segments.
        /// </summary>
        /// <param name="settings">Search settings</param>
        /// <param name="segments">Set of segments to search</param>
        /// <returns>Search results</returns>
        public SearchResults[] SearchSegments(SearchSettings settings, Segment[] segments)
        {
            // A null array throws at segments.Length; segments are searched in order, one MT
            // request each.
            SearchResults[] results = new SearchResults[segments.Length];
            for (int i = 0; i < segments.Length; i++)
            {
                results[i] = SearchSegment(settings, segments[i]);
            }
            return results;
        }

        /// <summary>
        /// Search method for a set of segments with a search mask
        /// </summary>
        /// <param name="settings">Search settings</param>
        /// <param name="segments">Set of segments to search</param>
        /// <param name="mask">Search mask</param>
        /// <returns>Set of search results</returns>
        public SearchResults[] SearchSegmentsMasked(SearchSettings settings, Segment[] segments, bool[] mask)
        {
            if (segments == null)
            {
                throw new ArgumentNullException("segments");
            }
            // The mask must line up one-to-one with the segments, or the indices would not match.
            if (mask == null || mask.Length != segments.Length)
            {
                throw new ArgumentException("mask");
            }

            SearchResults[] results = new SearchResults[segments.Length];
            for (int i = 0; i < segments.Length; i++)
            {
                if (mask[i])
                {
                    results[i] = SearchSegment(settings, segments[i]);
                }
                else
                {
                    // A masked-out segment leaves a null in its slot, so results stay aligned with
                    // the input.
                    results[i] = null;
                }
            }
            return results;
        }


        /// <summary>
        /// Search method, which simply searches the supplied searchstring.
        /// Depending on the mode specified in the search settings, the string
        /// will be matched against either the plain text of the source or 
        /// target segments only.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="searchString"></param>
        /// <returns></returns>
        public SearchResults SearchText(SearchSettings settings, string searchString)
        {
            Segment segment = new Segment(_languageDirection.SourceCulture);
            if (settings.Mode == SearchMode.TargetConcordanceSearch)
            {
                // A target concordance search builds the query segment in the target language.
                segment = new Segment(_languageDirection.TargetCulture);
            }
            segment.Add(searchString);
            SearchResults results = SearchSegment(settings, segment);
            foreach (SearchResult result in results)
            {
                if (settings.Mode == SearchMode.ConcordanceSearch)
                {
                    Segment segmentcopy = result.MemoryTranslationUnit.SourceSegment;
                    // The tokens are replaced so that token indices agree with the ranges
                    // collected next.
                    segmentcopy.Tokens = Tokenize(segmentcopy);
                    result.ScoringResult.MatchingConcordanceRanges = CollectConcordanceMatchRanges(segmentcopy, searchString);
                }
                else if (settings.Mode == SearchMode.TargetConcordanceSearch)
                {
                    Segment segmentcopy = result.MemoryTranslationUnit.TargetSegment;
                    segmentcopy.Tokens = Tokenize(segmentcopy);
                    result.ScoringResult.MatchingConcordanceRanges = CollectConcordanceMatchRanges(segmentcopy, searchString);
                }
            }
            return results;
        }

        private List<Token> Tokenize(Segment segment)
        {
            List<Token> list = new List<Token>();
            int tokenindex = 0;
            foreach (SegmentElement segmentElement in segment.Elements)
            {
                if (segmentElement == null)
                    continue;
                // Tags and other non-text elements produce no token, so token indices skip over
                // them.
                if (segmentElement is Text)
                {
                    string text = ((Text)segmentElement).Value;
                    if (!string.IsNullOrEmpty(text))
                    {
                        SimpleToken simpleToken = new SimpleToken(text);
                        // The span covers the whole text with an inclusive end, e.g. "Hello" gives
                        // (0, 0, 4); the first value counts text elements only.
                        simpleToken.Span = new SegmentRange(tokenindex, 0, text.Length - 1);
                        list.Add(simpleToken);
                        ++tokenindex;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Concordance match look for the search string in the segments contained
        /// in the segment and returns the ranges that match the search.
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="searchString"></param>
        /// <returns></returns>
        private List<SegmentRange> CollectConcordanceMatchRanges(Segment segment, string searchString)
        {
            List<SegmentRange> results = new List<SegmentRange>();
            int searchStringLength = searchString.Length;

            int tokenindex = 0;
            foreach (SegmentElement element in segment.Elements)
            {
                Text text = element as Text;
                if (text != null && !string.IsNullOrEmpty(text.Value))
                {
                    int index = text.Value.IndexOf(searchString, StringComparison.OrdinalIgnoreCase);
                    // Matches are case-insensitive and never overlap: searching "aa" in "aaaa"
                    // gives (0,0,1) and (0,2,3), not a hit at 1.
                    while (index >= 0 && index < text.Value.Length)
                    {
                        SegmentRange range = new SegmentRange(tokenindex, index, index + searchStringLength - 1);
                        results.Add(range);
                        // The search string must be non-empty, since the scan advances by its
                        // length after each hit.
                        index += searchStringLength;
                        // Once the scan passes the end of the text, the while condition ends the
                        // loop without another IndexOf.
                        if (index < text.Value.Length)
                            index = text.Value.IndexOf(searchString, index, StringComparison.OrdinalIgnoreCase);
                    }
                    // Only non-empty Text elements advance the index, matching Tokenize, so a
                    // range's first value points at the right token.
                    ++tokenindex;
                }
            }

            return results;
        }

        #region 'TranslationUnit' methods

        /// <summary>
        /// Translation unit Serach method: Searches for a translation of a translation unit
        /// </summary>
        /// <param name="settings">Search settings</param>
        /// <param name="translationUnit">TranslationUnit to search</param>
        /// <returns>Search result</returns>
        public SearchResults SearchTranslationUnit(SearchSettings settings, TranslationUnit translationUnit)
        {
            // Only the source segment of the unit is searched; its target is ignored.
            return SearchSegment(settings, translationUnit.SourceSegment);
        }

        /// <summary>
        /// Search method for a list of translation units.
        /// </summary>
        /// <param name="settings">Search settings</param>
        /// <param name="translationUnits">Translation units to search</param>
        /// <returns>Set of search results</returns>
        public SearchResults[] SearchTranslationUnits(SearchSettings settings, TranslationUnit[] translationUnits)
        {
            SearchResults[] results = new SearchResults[translationUnits.Length];
            for (int i = 0; i < translationUnits.Length; i++)
            {
                results[i] = SearchSegment(settings, translationUnits[i].SourceSegment);
            }
            return results;
        }

        /// <summary>
        /// Search method for a list of translation units with a search mask
        /// </summary>
        /// <param name="settings">Search settings</param>
        /// <param name="translationUnits">Translation units</param>
        /// <param name="mask">Search mask</param>
        /// <returns>Set of search results</returns>
        public SearchResults[] SearchTranslationUnitsMasked(SearchSettings settings, TranslationUnit[] translationUnits, bool[] mask)
        {
            List<SearchResults> results = new List<SearchResults>();
            int i = 0;
            foreach (TranslationUnit tu in translationUnits)
            {
                // A null mask means every unit is searched; a mask shorter than the array throws
                // IndexOutOfRangeException.
                if (mask == null || mask[i])
                {
                    SearchResults result = SearchTranslationUnit(settings, tu);
                    results.Add(result);
                }
                else
                {
                    // A null placeholder keeps each result at the same position as its unit.
                    results.Add(null);
                }
                i++;
            }
            return results.ToArray(); 
        }

        /// <summary>
        /// Import method for a set of translation units with search mask.
        /// </summary>
        /// <param name="translationUnits">Translation units to be added to TM</param>
        /// <param name="settings">Import settings</param>
        /// <param name="mask">Search mask</param>
        /// <returns>Set of import results</returns>
        public ImportResult[] AddTranslationUnitsMasked(TranslationUnit[] translationUnits, ImportSettings settings, bool[] mask)
        {
            List<ImportResult> results = new List<ImportResult>();
            return results.ToArray();
        }


        /// <summary>
        /// Update method for a single translation unit.
        /// </summary>
        /// <param name="translationUnit">Translation unit to update in TM</param>
        /// <returns>Import result</returns>
        public ImportResult UpdateTranslationUnit(TranslationUnit translationUnit)
        {
            return new ImportResult();
        }

        /// <summary>
        /// Update method for a list of translation units.
        /// </summary>
        /// <param name="translationUnits">Translation units to update in TM</param>
        /// <returns>Set of import results</returns>
        public ImportResult[] UpdateTranslationUnits(TranslationUnit[] translationUnits)
        {
            List<ImportResult> results = new List<ImportResult>();
            return results.ToArray();
        }
        #endregion

        /// <summary>
        /// AddOrUpdate method for a set of translation units with search mask.
        /// </summary>
        /// <param name="translationUnits">Translation units to be added to TM</param>
        /// <param name="previousTranslationHashes">previous translation hashes</param>
        /// <param name="settings">Import settings</param>
        /// <param name="mask">Search mask</param>
        /// <returns>Set of import results</returns>
        public ImportResult[] AddOrUpdateTranslationUnitsMasked(TranslationUnit[] translationUnits, int[] previousTranslationHashes, ImportSettings settings, bool[] mask)
        {
            List<ImportResult> results = new List<ImportResult>();
            int count = 0;
            foreach (TranslationUnit translationUnit in translationUnits)
            {
                // A null mask selects every unit; masked-out units get a null result so the
                // positions still match.
                if ((mask == null) || mask[count])
                {
                    ImportResult importResult = AddTranslationUnit(translationUnit, settings);
                    results.Add(importResult);
                }
                else
                {
                    results.Add(null);
                }
                count += 1;
            }

            return results.ToArray();
        }



        /// <summary>
        /// AddOrUpdate method for a single translation unit.
        /// </summary>
        /// <param name="translationUnit">Translation unit to update in TM</param>
        /// <param name="settings">Import settings</param>
        /// <returns>Import results</returns>
        public ImportResult AddTranslationUnit(TranslationUnit translationUnit, ImportSettings settings)
        {
            // Each unit gets a new, empty ImportResult; nothing is written anywhere.
            return UpdateTranslationUnit(translationUnit);
        }

        /// <summary>
        /// AddOrUpdate method for a list of translation units.
        /// </summary>
        /// <param name="translationUnits">Translation units to update in TM</param>
        /// <param name="settings">Import settings</param>
        /// <returns>Set of import results</returns>
        public ImportResult[] AddTranslationUnits(TranslationUnit[] translationUnits, ImportSettings settings)
        {
            List<ImportResult> results = new List<ImportResult>();
            return results.ToArray();
        }

        /// <summary>
        /// Update method for a list of translation units.
        /// </summary>
        /// <param name="translationUnits">Translation units to update in TM</param>
        /// <param name="previousTranslationHashes">previous translation hashes</param>
        /// <param name="settings">Import settings</param>
        /// <returns>Set of import results</returns>
        public ImportResult[] AddOrUpdateTranslationUnits(TranslationUnit[] translationUnits, int[] previousTranslationHashes, ImportSettings settings)
        {
            List<ImportResult> results = new List<ImportResult>();
            return results.ToArray();
        }

        #endregion
    }
}
