using System.Collections.Specialized;

namespace evveVan.Engine
{
    /// <summary>
    /// Information on errors encountered by a evveVan job.
    /// </summary>
    public class JobErrorInfo : DisposableObject
    {
        #region Members
        /// <summary>
        /// Count may be set directly, so it is not guaranteed to match the table lengths; a larger
        /// Count makes the accessors below index past the tables.
        /// </summary>
        private int m_Count;
        protected StringCollection MessageTable;
        protected StringCollection Arg1Table;
        protected StringCollection Arg2Table;
        protected int[] MessageCodeTable;
        #endregion
        #region constructor/destructor
        /// <summary>
        /// Initialize an empty JobErrorInfo object.
        /// Typically, this constructor should be followed 
        /// by a call to Copy to fill it in.
        /// </summary>
        public JobErrorInfo()
            : base()
        {
        }
        #endregion constructor/destructor
        #region Properties
        /// <summary>
        /// Number of errors returned.
        /// </summary>
        public int Count
        {
            get { return m_Count; }
            set { m_Count = value; }
        }
        #endregion
        #region methods
        /// <summary>
        /// Get the 8-bit message string for a specific nth error.
        /// </summary>
        /// <param name="iWhichError">
        /// Which error.
        /// </param>
        /// <returns>
        /// Error message.
        /// </returns>
        public string Message(int iWhichError)
        {
            // Only the upper bound is checked; a negative index reaches the collection and throws
            // instead of returning null.
            if (iWhichError < m_Count)
            {
                return MessageTable[iWhichError];
            }
            return null;
        }

        /// <summary>
        /// Get specific error code.
        /// </summary>
        /// <param name="iWhichError">
        /// Which error.
        /// </param>
        /// <returns>
        /// Error code.
        /// </returns>
        public int Code(int iWhichError)
        {
            // Out-of-range indexes return 0, so 0 cannot be told apart from a real code of 0.
            if (iWhichError < m_Count)
            {
                return MessageCodeTable[iWhichError];
            }
            return 0;
        }

        /// <summary>
        /// Get the first message argument for a specific 
        /// nth error.
        /// </summary>
        /// <param name="iWhichError">
        /// Which error.
        /// </param>
        /// <returns>
        /// First message argument.
        /// </returns>
        public string Arg1(int iWhichError)
        {
            if (iWhichError < m_Count)
            {
                return Arg1Table[iWhichError];
            }
            return null;
        }

        /// <summary>
        /// Get the second message argument for a specific 
        /// nth error.
        /// </summary>
        /// <param name="iWhichError">
        /// Which error.
        /// </param>
        /// <returns>
        /// Second message argument.
        /// </returns>
        public string Arg2(int iWhichError)
        {
            if (iWhichError < m_Count)
            {
                return Arg2Table[iWhichError];
            }
            return null;
        }
        /// <summary>
        /// Make a copy of a dtsErrorInfo object.
        /// A reference to the dtsErrorInfo object is not retained.
        /// </summary>
        /// <param name="pInfo">
        /// Pointer to the dtsErrorInfo object.
        /// </param>
        public unsafe void Copy(dtsErrorInfo* pInfo)
        {
            // With a null pointer the tables keep whatever they held before; only Count is
            // cleared, which hides the old entries.
            if (pInfo == null)
            {
                m_Count = 0; // pInfo is null when object is newly made, 
                // with no jobs executed
                return;
            }
            // New tables are sized from the native count so all four stay parallel: entry i in
            // each belongs to the same error.
            int iTemp = m_Count = Module1.GetErrorInfoCount(pInfo);
            MessageCodeTable = new int[iTemp];
            MessageTable = new StringCollection();
            Arg1Table = new StringCollection();
            Arg2Table = new StringCollection();
            for (int i = 0; i < m_Count; i++)
            {
                // Null native strings become null entries, so Message, Arg1 and Arg2 can return
                // null even for a valid index.
                MessageTable.Add(Converters.MakeNetString(Module1.dtsEI_getMessage(pInfo, i)));
                Arg1Table.Add(Converters.MakeNetString(Module1.dtsEI_getMessageArg1(pInfo, i)));
                Arg2Table.Add(Converters.MakeNetString(Module1.dtsEI_getMessageArg2(pInfo, i)));
                MessageCodeTable[i] = Module1.dtsEI_getMessageCode(pInfo, i);
            }
        }
        #endregion
    }
}
