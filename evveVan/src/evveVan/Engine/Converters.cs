using System;

namespace evveVan.Engine
{
	/// <summary>
	/// Helper functions that convert unmanaged data to .NET types.
	/// </summary>
	internal partial class Converters
	{
		/// <summary>
		/// Gets a .NET array from an unmanaged array of ints.
		/// </summary>
        public static unsafe int[] MakeNetArray(int* data, int count)
        {
            int idx;
            // count must not exceed the native buffer; data is only read when count is above 0, so
            // null data is allowed with count 0.
            int[] arr = new int[count];
            for (idx = 0; idx < count; idx++)
                arr[idx] = data[idx];
            return arr;
        }

        /// <summary>
        /// Call this if you need to explicitly convert one search
        /// results item to a common language runtime managed item
        /// that can be managed by the garbage collector.
        /// This will be called automatically in most cases,
        /// such as when accessing the CurrentItem property
        /// of a SearchResults object, so you don't have to call it.
        /// </summary>
		/// <param name="pItem">
		/// Search results item from unmanaged memory.
		/// </param>
		/// <returns>
		/// .NET search results item.
		/// </returns>
        public static unsafe SearchResultsItem MakeResultsItem(dtsSearchResultsItem* pItem)
        {
            SearchResultsItem netItem = new SearchResultsItem();
            // A blank file name leaves the name, date and type fields at their defaults, while
            // scoring and hit fields are still copied.
            if (!Module1.strIsBlank(pItem->szFilename))
            {
                netItem.Filename = Converters.MakeNetString(pItem->szFilename);
                netItem.DisplayName = Converters.MakeNetString(pItem->displayName);
                netItem.Location = Converters.MakeNetString(pItem->szLocation);
                netItem.ShortName = Converters.MakeNetString(pItem->szShortName);
                netItem.Title = Converters.MakeNetString(pItem->title);
                netItem.WordCount = pItem->nWordCount;
                netItem.Size = pItem->size;
                netItem.IndexedBy = pItem->indexedBy;
				netItem.ModifiedDate = MakeNetDate(&pItem->modifiedDate);
				netItem.CreatedDate = MakeNetDate(&pItem->createdDate);
                netItem.TypeId = (TypeId)pItem->eTypeId;
            }
            netItem.HitCount = pItem->nHitCount;
            netItem.WhichIndex = pItem->whichIndex;
            netItem.Score = pItem->score;
            netItem.ScorePercent = pItem->nScorePercent;
            netItem.DocId = pItem->docId;
            // nHitCount is also the number of entries read from hits, so the two must agree in
            // native memory.
            netItem.Hits = Converters.MakeNetArray(pItem->hits, pItem->nHitCount);
            netItem.IndexRetrievedFrom = Converters.MakeNetString(pItem->pCurrItemRetrievedFrom);
            netItem.Synopsis = Converters.MakeNetString(pItem->pCurrItemSynopsis);
            if (!Module1.strIsBlank(pItem->pExtendedHitInfo))
            {
                // The strIsBlank test only checks that the buffer is non-empty before it is read
                // as ints.
                netItem.HitDetails = Converters.MakeNetArray((int*)pItem->pExtendedHitInfo);
            }
            if (!Module1.strIsBlank(pItem->pHitStrings))
            {
                netItem.HitsByWord = Converters.MakeNetArray((sbyte**)pItem->pHitStrings);
            }
            if (!Module1.strIsBlank(pItem->pUserFields))
            {
                netItem.UserFields = Converters.MakeDictionary(pItem->pUserFields);
            }
            netItem.PhraseCount = pItem->nPhraseCount;
            return netItem;
        }

        /// <summary>
        /// Helper function to convert an unmanaged 8-bit string
        /// to a .NET string.
        /// </summary>
        /// <param name="s">
        /// Unmanaged signed (C-style) 8-bit character string.
        /// </param>
        /// <returns>
        /// C# .NET string (16-bit char), or null if s is null.
        /// </returns>
        public static unsafe String MakeNetString(SByte* s)
        {
            // Null maps to null, so callers get null rather than an empty string for missing
            // native text.
            if ( s == null )
            {
                return null;
            }
            return Module1.ToNetString(s);
        }
        /// <summary>
        /// Returns a .NET collection for a concatenation of
        /// zero-terminated items, terminated by another zero at the
        /// end.
        /// </summary>
        /// <param name="s">
        /// Unmanaged signed (C-style) 8-bit character string.
        /// </param>
        /// <returns>
        /// C# .NET StringDictionary.
        /// </returns>
        public static unsafe System.Collections.Specialized.StringDictionary MakeDictionary(SByte* s)
        {
            // Input is name\0value\0name\0value\0\0. For "a\0b\0\0" the result is a mapping of a
            // to b.
            sbyte* p, q;
            String sx, sy;
            System.Collections.Specialized.StringDictionary col = new System.Collections.Specialized.StringDictionary();
            if (s != null)
            {
                while (*s != 0)
                {
                    p = s;
                    while (*s != 0)
                        s++;
                    s++;
                    // A name with no value after it, such as one at the end of the buffer, is
                    // dropped.
                    if (*s != 0)
                    {
                        q = s;
                        while (*s != 0)
                            s++;
                        s++;
                        sx = MakeNetString(q);
                        sy = MakeNetString(p);
                        // StringDictionary lowercases keys and throws on a duplicate key, so a
                        // repeated field name aborts the whole conversion.
                        col.Add(sy, sx);
                    }
                    // Stops at the double zero that ends the list; without this check the loop
                    // would read past it.
                    if (*s == 0)
                    {
                        break;
                    }
                }
            }
            return col;
        }

        /// <summary>
        /// returns a .NET date made from unmanaged memory.
        /// </summary>
        /// <param name="dtsDate">
        /// Pointer to date data in unmanaged memory.
        /// </param>
        /// <returns>
        /// Date converted to .NET format, or 1/1/0001 if the
        /// date is missing or invalid.
        /// </returns>
		public static unsafe DateTime MakeNetDate(dtsFileDate* dtsDate)
		{
			try
			{	
                // Byte layout: ushort year, then single bytes for month, day, hour, minute and
                // second. A year of 0 or 1 counts as no date.
                if (*((ushort*)((byte*)dtsDate)) > 1)
				{
                    int year = *((ushort*)((byte*)dtsDate));
                    int month = *((sbyte*)((byte*)dtsDate + 2));
                    int day = *((sbyte*)((byte*)dtsDate + 3));
                    int hours = *((sbyte*)((byte*)dtsDate + 4));
                    int minutes = *((sbyte*)((byte*)dtsDate + 5));
                    int seconds = *((sbyte*)((byte*)dtsDate + 6));
			        // An impossible value such as month 13 throws and falls through to the
			        // 1/1/0001 fallback.
			        System.DateTime netDate = new System.DateTime
					(year, month, day, hours, minutes, seconds, 0);
					return netDate;
				}
            }
            catch (ArgumentOutOfRangeException)
			{
			}
			catch( ArgumentException )
			{
			}
			// Missing or invalid dates come out as DateTime.MinValue, which callers compare
			// against.
			System.DateTime netDateFallback = new System.DateTime(1, 1, 1, 0, 0, 0, 0);
			return netDateFallback;
		}
	}
}
