// Stand-in for the host's API: the interfaces by which the host finds, creates and calls a translation provider.
// The host program is not rebuilt here; this holds only what the plug-in and the example call.
using System;
using System.Globalization;
using Sdl.LanguagePlatform.Core;
using Sdl.LanguagePlatform.TranslationMemory;

namespace Sdl.LanguagePlatform.TranslationMemoryApi
{
    /// <summary>
    /// Marks the class that the host creates to make providers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TranslationProviderFactoryAttribute : Attribute
    {
    }

    public interface ITranslationProviderFactory
    {
        bool SupportsTranslationProviderUri(Uri translationProviderUri);
        /// <summary>
        /// The library's CreateTranslationProvider also takes the provider's saved state and a
        /// credential store; this stub takes only the URI.
        /// </summary>
        ITranslationProvider CreateTranslationProvider(Uri translationProviderUri);
    }

    /// <summary>
    /// The library's ITranslationProvider has many more members, such as Name and Uri; this stub
    /// asks only for the direction getter.
    /// </summary>
    public interface ITranslationProvider
    {
        ITranslationProviderLanguageDirection GetTranslationProviderLanguageDirection(LanguagePair languageDirection);
    }

    public interface ITranslationProviderLanguageDirection
    {
        CultureInfo SourceLanguage { get; }
        CultureInfo TargetLanguage { get; }
        ITranslationProvider TranslationProvider { get; }
        bool CanReverseLanguageDirection { get; }
        SearchResults SearchSegment(SearchSettings settings, Segment segment);
        SearchResults[] SearchSegments(SearchSettings settings, Segment[] segments);
        SearchResults[] SearchSegmentsMasked(SearchSettings settings, Segment[] segments, bool[] mask);
        SearchResults SearchText(SearchSettings settings, string searchString);
        SearchResults SearchTranslationUnit(SearchSettings settings, TranslationUnit translationUnit);
        SearchResults[] SearchTranslationUnits(SearchSettings settings, TranslationUnit[] translationUnits);
        SearchResults[] SearchTranslationUnitsMasked(SearchSettings settings, TranslationUnit[] translationUnits, bool[] mask);
        ImportResult AddTranslationUnit(TranslationUnit translationUnit, ImportSettings settings);
        ImportResult[] AddTranslationUnits(TranslationUnit[] translationUnits, ImportSettings settings);
        ImportResult[] AddTranslationUnitsMasked(TranslationUnit[] translationUnits, ImportSettings settings, bool[] mask);
        ImportResult[] AddOrUpdateTranslationUnits(TranslationUnit[] translationUnits, int[] previousTranslationHashes, ImportSettings settings);
        ImportResult[] AddOrUpdateTranslationUnitsMasked(TranslationUnit[] translationUnits, int[] previousTranslationHashes, ImportSettings settings, bool[] mask);
        ImportResult UpdateTranslationUnit(TranslationUnit translationUnit);
        ImportResult[] UpdateTranslationUnits(TranslationUnit[] translationUnits);
    }
}
