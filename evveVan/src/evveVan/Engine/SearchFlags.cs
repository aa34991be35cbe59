using System;

namespace evveVan.Engine
{
    /// <summary>
    /// <p>Flags used to control a search operation.</p></summary>
    [Flags]
    public enum SearchFlags : int
    {
        /// <summary>
        /// Each value is its own bit so flags can be combined with "|". The numbers are fixed by
        /// the native engine.
        /// </summary>
        dtsSearchFuzzy = 1,
        /// <summary>
        /// Also match words that sound similar to the search terms
        /// </summary>
        dtsSearchPhonic = 2,
        /// <summary>
        /// Match all common forms of the search word based on the grammatical rules of the
        /// language. For example searching for "fly" with stemming will also match "flies" and "flying".
        /// </summary>
        dtsSearchStemming = 4,
        /// <summary>
        /// Code for natural language searching to retrieve documents even though they do not specifically 
        /// meet the requirements of boolean or proximity conditions.
        /// </summary>
        dtsSearchNatural = 8,
        /// <summary>
        /// Match the words dog and hound.
        /// </summary>
        dtsSearchSynonyms = 16,
        dtsSearchUserSynonyms = 32,
        dtsSearchWordNetSynonyms = 64,
        dtsSearchWordNetRelated = 128,
        /// <summary>
        /// Combines four synonym bits: 16+32+64+128 = 240.
        /// </summary>
        dtsSearchAllSynonyms = dtsSearchSynonyms | dtsSearchUserSynonyms | dtsSearchWordNetSynonyms | dtsSearchWordNetRelated,
        dtsSearchWantHitsByWord = 256,
        /// <summary>
        /// Shares 256 with dtsSearchWantHitsByWord. Either name sets the same bit, and ToString may
        /// show either one.
        /// </summary>
        dtsWlbListFields = 256,
        dtsSearchReserved = 512,
        dtsSearchWantHitsByWord2 = 1024,
        dtsSearchWantHitsArray = 2048,
        dtsSearchDelayDocInfo = 4096,
        dtsSearchExternalSynonyms = 8192,
        dtsSearchRegularExpression = 16384,
        dtsSearchWantHitDetails = 32768,
        dtsSearchAutoTermWeight = 65536,
        dtsSearchTypeAllWords = 131072,
        dtsSearchTypeAnyWords = 262144,
        dtsSearchSelectMostRecent = 524288,
        dtsSearchPositionalScoring = 1048576,
        dtsSearchApplyLanguageAnalyzer = 2097152,
        dtsSearchLanguageAnalyzerSynonyms = 4194304,
        /// <summary>
        /// 8388608 is bit 23, the highest bit defined here.
        /// </summary>
        dtsSearchFastSearchFilterOnly = 8388608
    };
}
