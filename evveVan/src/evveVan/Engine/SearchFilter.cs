using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using evveVan.Engine; 


namespace evveVan.Engine
{
    /// <summary>
    /// A SearchFilter obtains search filter, also known as a document filter
    /// or a document mask, which can be used in Search and Retrieve operations.
    /// Search filters are used to select, by ID number, which documents
    /// should be included in a search. The search functions may optionally
    /// be passed a search filter, and only the specified items are searched.
    /// Other items are ignored, even if they would otherwise satisfy the search.
    /// (Note: item numbers start at zero, so if the first 10 items are indexed,
    /// then no documents will be excluded until all ten numbers have been selected,
    /// as follows: theFilter.SelectAll(0);).
    /// </summary>
    public partial class SearchFilter : DisposableObject
    {
        #region Destruction
        /// <summary>
        /// Decrements the object counter and then releases the native filter; it runs only on an
        /// explicit Dispose.
        /// </summary>
        private void performFinalization() {
            ApiObjectCounter.OnDelete(ApiObjectCounter.ApiObjectType.otSearchFilter);
            DisposeUnmanagedItems();
            }

        /// <summary>
        /// Select all items in a filter.
        /// </summary>
        /// <param name="whichIndex">0-based 'Filter Index Member' (of parent Index 0..n that was selected)</param>
        /// <seealso cref="Index.FilterSetItem">Index.FilterSetItem</seealso>
        unsafe public void SelectAll(int whichIndex)
        {
            // m_searchFilter points at a native wrapper whose first int is the engine's filter
            // handle; a zero handle makes this call do nothing.
            uint localimplementedPointer = (uint)(*(int*)this.m_searchFilter);
            if (0 != localimplementedPointer)
            {
                Module1.dtsSF_SelectAll ((void*)localimplementedPointer, whichIndex);
			}
            }

        /// <summary>
        /// Select no items (clear all selects) in a filter.
        /// </summary>
        /// <param name="whichIndex">0-based 'Filter Index Member' (of parent Index 0..n that was selected)</param>
        unsafe public void SelectNone(int whichIndex)
        {
            uint localimplementedPointer = (uint)(*(int*)this.m_searchFilter);
            if (0 != localimplementedPointer)
            {
                Module1.dtsSF_SelectNone ((void*)localimplementedPointer, whichIndex);
			}
            }


        /// <summary>
        /// Select items within from the first item to the last item.
        /// </summary>
        /// <param name="whichIndex">0-based 'Filter Index Member' (of parent Index 0..n that was selected)</param>
        /// <param name="firstItem">First item to select</param>
        /// <param name="lastItem">Last item to select</param>
        /// <param name="isSelected">Set to true to select, false to deselect.</param>
        unsafe public void SelectItems(int whichIndex, int firstItem, int lastItem, [ MarshalAs(UnmanagedType.U1) ] bool isSelected  )
        {
            uint localimplementedPointer = (uint)(*(int*)this.m_searchFilter);
            if (0 != localimplementedPointer)
            {
                // The item range is passed as unsigned, so a negative firstItem or lastItem
                // becomes a very large item number.
                Module1.dtsSF_SelectItems((void*)localimplementedPointer, whichIndex, (uint)firstItem, (uint)lastItem, isSelected ? 1 : 0);
			}
            }

        /// <summary>
        /// AND opertion performed on a search filter. ANDs two filters together, 
        /// keeping items that are set in both filters and clearing items set in only one filter. 
        /// And joins two filters to produce a new filter that contains the results. 
        /// The results are stored in this filter.
        /// </summary>
        /// <param name="other">A filter to perform the AND operations with</param>
        unsafe public void And(SearchFilter other)
        {
            // The result replaces this filter's selections; other is only read.
            Module1.dtsSF_And((void*)*(int*)this.m_searchFilter, (void*)*(int*)other.m_searchFilter);
		}

        /// <summary>
        /// AndNot operation performed on a search filter. ANDs two filters together, 
        /// clearing the items specified by the selections in other. Stores the results
        /// </summary>
        /// <param name="other">A filter to perform the AND operations with</param>
        unsafe public void AndNot(SearchFilter other)
        {
            Module1.dtsSF_AndNot((void*)*(int*)this.m_searchFilter, (void*)*(int*)other.m_searchFilter);
        }

        /// <summary>
        /// Or operation performed on a search filter. ORs two filters together, 
        /// keeping the items selected in either filter. Stores the results in this filter.
        /// </summary>
        /// <param name="other">A filter to perform the OR operations with</param>
        unsafe public void Or(SearchFilter other)
        {
            Module1.dtsSF_Or((void*)*(int*)this.m_searchFilter, (void*)*(int*)other.m_searchFilter);
        }

        /// <summary>
        /// Determines whether or not the two filters are the same.
        /// </summary>
        /// <param name="other">The other filter to compare to this filter</param>
        /// <returns> A bool result, true if they are the same, false if they are not.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool Equals(SearchFilter other)
        {
            dtsSearchFilter* implementedOther = other.m_searchFilter;

            // The engine returns nonzero when the two filters match.
            return 0 != Module1.dtsSF_Equals((void*)*(int*)this.m_searchFilter, (void*)*(int*)implementedOther);
        }
        
        /// <summary>
        /// Gets the number of indexes in the filter.
        /// </summary>
        unsafe public int IndexCount
        {
            get
            {
                dtsSearchFilter* localImplementedPointer = this.m_searchFilter;
                // A disposed or freed filter reports zero indexes instead of reading through a
                // null pointer.
                return null == localImplementedPointer ? 0 : Module1.dtsSF_GetIndexCount((void*)*(int*)localImplementedPointer);
            }
        }

        /// <summary>
        /// Obtains the items currently selected in a search filter.
        /// Obtains all members of the filter specified by whichIndex as an array of integers.
        /// </summary>
        /// <param name="whichIndex">zero-based member of (0-n) parent Index (that is, the parent filter contains results only from a specified 'index selection)</param>
        /// <returns>Array of positive integers for items selected from the parent index</returns>
        public System.Int32[] GetItems(int whichIndex)
        {
            return this.getIndexSelections (whichIndex);
		}

        /// <summary>
        /// Obtains the items currently selected in a search filter.
        /// Obtains all members of the filter specified by whichIndex as an array of integers.
        /// </summary>
        /// <param name="whichIndex">zero-based member of (0-n) parent Index (that is, the parent filter contains results only from a specified 'index selection)</param>
        /// <returns>Array of positive integers for items selected from the parent index</returns>
        unsafe public System.Int32[] getIndexSelections (int whichIndex)
        {
            int _intArrayLength, loopCount ;

            int* localImplementedPointer = null ;
            void* val = Module1.dtsSF_GetItems((void*)*(int*)this.m_searchFilter, whichIndex);
            
            //validate the length of the item array returned from the API
            _intArrayLength = Module1.dtssIntArrayGetLength(val);
            // A negative length from the engine means no result, and null is returned instead of
            // an empty array.
            if (0 > _intArrayLength)
            {
                return null;
            }
            // Lengths up to 1073741823 fit into bytes as length*4 without int overflow; for
            // example 1000 items need 4000 bytes.
            int byteCount = (uint)_intArrayLength <= 1073741823u ? _intArrayLength << 2 : -1;
            localImplementedPointer = (int*)Module1.AllocateMemory((uint)byteCount);
            Module1.dtssIntArrayGetItems(val, localImplementedPointer, _intArrayLength);
            // The native array is deleted right after copying and must not be used again.
            Module1.dtssIntArrayDelete(val);

            System.Int32[] selectedResults = new System.Int32[_intArrayLength];

            loopCount = 0;
            if (0 < _intArrayLength)
            {
                do
                {
                    selectedResults[loopCount] = localImplementedPointer[loopCount];
                    loopCount++;
                } while (loopCount < _intArrayLength);
            }
            // The temporary buffer is freed only after its values are copied into the managed
            // array.
            Module1.FreeMemory(localImplementedPointer);
            return selectedResults;
            }

        /// <summary>
        /// Gets the underlying native search filter.
        /// </summary>
        /// <returns>Pointer to the native search filter.</returns>
        unsafe public dtsSearchFilter* getImplementation()
        {
            return this.m_searchFilter;
        }

        /// <summary>
        /// Releases the underlying native search filter.
        /// </summary>
        unsafe public void freeFilter()
        {
            dtsSearchFilter* localImplementedPointer;
            uint localimplementedPointer;

            dtsSearchFilter* localImplementedPointer2 = this.m_searchFilter;
            if (null != localImplementedPointer2)
            {
                localImplementedPointer = localImplementedPointer2;
                localimplementedPointer = (uint)(*(int*)localImplementedPointer);
                if (0 != localimplementedPointer)
                {
                    uint localimplementedPointer2 = localimplementedPointer;
                    *(int*)localImplementedPointer = 0;
                    Module1.dtsSF_Free((void*)localimplementedPointer2);
                }
                Module1.delete(localImplementedPointer);
                // Nulling the pointer makes a later Dispose or free call a no-op.
                this.m_searchFilter = null;
            }
        }
        #endregion

        #region Destruction
        /// <summary>
        /// Releases unmanaged resources allocated within this class.
        /// </summary>
        unsafe protected override void DisposeUnmanagedItems()
        {
            dtsSearchFilter* localImplementedPointer;
            uint localimplementedPointer;

            dtsSearchFilter* localImplementedPointer2 = this.m_searchFilter;
            if (null != localImplementedPointer2)
            {
                localImplementedPointer = localImplementedPointer2;
                // The field is cleared before the native free, so a failed free cannot lead to a
                // second free later.
                this.m_searchFilter = null;
                if (null != localImplementedPointer)
                {
                    localimplementedPointer = (uint)(*(int*)localImplementedPointer);
                    if (0 != localimplementedPointer)
                    {
                        uint localimplementedPointer2 = localimplementedPointer;
                        *(int*)localImplementedPointer = 0;
                        Module1.dtsSF_Free((void*)localimplementedPointer2);
                    }
                    Module1.delete(localImplementedPointer);
                }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // The finalizer path only calls the base class, so the counter is never decremented
            // from a finalizer.
            if (A_0)
            {
                try
                {
                    performFinalization();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion

        #region CLASS_MEMBER_VARIABLES
        /// <summary>
        /// Member variable storing the .NET wrapped C++ object pointer.
        /// </summary>
        protected unsafe dtsSearchFilter* m_searchFilter;
        #endregion
    }
}
