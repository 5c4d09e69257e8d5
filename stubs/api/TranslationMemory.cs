// Stand-in for the host's API: search settings, search results and translation units.
// The host program is not rebuilt here; this holds only what the plug-in and the example call.
using System;
using System.Collections.Generic;
using Sdl.Core.Globalization;
using Sdl.LanguagePlatform.Core;

namespace Sdl.LanguagePlatform.TranslationMemory
{
    public enum SearchMode
    {
        NormalSearch,
        ConcordanceSearch,
        TargetConcordanceSearch
    }

    public class SearchSettings
    {
        public SearchMode Mode { get; set; }
        public int MaxResults { get; set; }
    }

    public class SearchResults : List<SearchResult>
    {
        public Segment SourceSegment { get; set; }
    }

    public class SearchResult
    {
        public SearchResult(TranslationUnit memoryTranslationUnit)
        {
            MemoryTranslationUnit = memoryTranslationUnit;
        }

        public TranslationUnit MemoryTranslationUnit { get; private set; }
        public ScoringResult ScoringResult { get; set; }
    }

    public class ScoringResult
    {
        public int BaseScore { get; set; }
        public List<SegmentRange> MatchingConcordanceRanges { get; set; }

        public void ApplyPenalty(Penalty penalty)
        {
            BaseScore -= penalty.Malus;
        }
    }

    public enum PenaltyType
    {
        MissingFormatting,
        TextReplacement
    }

    public class Penalty
    {
        /// <summary>
        /// The type is ignored here, while the library's Penalty keeps it as its Type.
        /// </summary>
        public Penalty(PenaltyType type, int malus)
        {
            Malus = malus;
        }

        public int Malus { get; private set; }
    }

    public enum TranslationUnitOrigin
    {
        TM,
        MachineTranslation
    }

    public class PersistentObjectToken
    {
        /// <summary>
        /// Both values are dropped here, unlike the library's PersistentObjectToken, which keeps
        /// its Id and Guid.
        /// </summary>
        public PersistentObjectToken(int id, Guid guid)
        {
        }
    }

    public class TranslationUnit
    {
        public Segment SourceSegment { get; set; }
        public Segment TargetSegment { get; set; }
        public PersistentObjectToken ResourceId { get; set; }
        public TranslationUnitOrigin Origin { get; set; }
        public ConfirmationLevel ConfirmationLevel { get; set; }
    }

    public class ImportSettings
    {
    }

    public class ImportResult
    {
    }
}
