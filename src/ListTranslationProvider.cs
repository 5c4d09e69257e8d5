/*
 * Keeps the options parsed from the provider's URI and, on each request for a language pair,
 * builds a new language direction that gets those options back through this provider.
 */
using Sdl.LanguagePlatform.Core;
using Sdl.LanguagePlatform.TranslationMemoryApi;

namespace DradeDor
{
    /// <summary>
    /// Implementation of TranslationMemoryApi.ITranslationProvider
    /// </summary>
    public class ListTranslationProvider : ITranslationProvider
    {
        public ListTranslationProvider(ListTranslationOptions options)
        {
            Options = options;
        }

        public ListTranslationOptions Options { get; private set; }

        public ITranslationProviderLanguageDirection GetTranslationProviderLanguageDirection(LanguagePair languageDirection)
        {
            // A new direction is made on every call; none is cached.
            return new ListTranslationProviderLanguageDirection(this, languageDirection);
        }
    }
}
