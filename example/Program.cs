// Plays the host's part: finds the plug-in's factory by its attribute, creates the provider of the URI given
// as first argument, and translates each line of standard input from the culture of the second argument
// to that of the third, printing the translation of each result.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Sdl.LanguagePlatform.Core;
using Sdl.LanguagePlatform.TranslationMemory;
using Sdl.LanguagePlatform.TranslationMemoryApi;

namespace Example
{
    public class Program
    {
        public static int Main(string[] args)
        {
            Type type = Assembly.Load("DradeDor").GetTypes().First(t => t.IsDefined(typeof(TranslationProviderFactoryAttribute), false));
            ITranslationProviderFactory factory = (ITranslationProviderFactory)Activator.CreateInstance(type);
            Uri uri = new Uri(args[0]);
            if (!factory.SupportsTranslationProviderUri(uri))
            {
                Console.Error.WriteLine("No provider for " + uri);
                return 1;
            }
            LanguagePair languages = new LanguagePair(new CultureInfo(args[1]), new CultureInfo(args[2]));
            ITranslationProviderLanguageDirection direction = factory.CreateTranslationProvider(uri).GetTranslationProviderLanguageDirection(languages);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Segment segment = new Segment(languages.SourceCulture);
                segment.Add(line);
                foreach (SearchResult result in direction.SearchSegment(new SearchSettings { Mode = SearchMode.NormalSearch }, segment))
                {
                    Console.WriteLine(result.MemoryTranslationUnit.TargetSegment);
                }
            }
            return 0;
        }
    }
}
