using System;
using Sdl.LanguagePlatform.TranslationMemoryApi;

namespace DradeDor
{
    /// <summary>
    /// The plug-in's start: the host creates providers of the plug-in's URI scheme through this class.
    /// </summary>
    [TranslationProviderFactory]
    public class ListTranslationProviderFactory : ITranslationProviderFactory
    {
        public const string ListTranslationProviderScheme = "dradedor";

        public bool SupportsTranslationProviderUri(Uri translationProviderUri)
        {
            return translationProviderUri.Scheme == ListTranslationProviderScheme;
        }

        public ITranslationProvider CreateTranslationProvider(Uri translationProviderUri)
        {
            return new ListTranslationProvider(new ListTranslationOptions(translationProviderUri));
        }
    }
}
