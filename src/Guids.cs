/*
 * Holds the fixed Guid that identifies the list translation provider.
 */
using System;

namespace DradeDor
{
    public class Guids
    {
        public static readonly Guid ListTranslationProvider_Guid = new Guid("16f87027-ff3f-4a04-a4fc-563bdcf29d5a");
    }
}
