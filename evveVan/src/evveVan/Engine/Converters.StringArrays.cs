namespace evveVan.Engine
{
    internal partial class Converters
    {
        /// <summary>
        /// Strings of a native list of string addresses kept in 4-byte slots, ended by 0.
        /// </summary>
        public static unsafe string[] MakeNetArray(int* slots)
        {
            int n = 0;
            while (slots[n] != 0)
                n++;
            string[] arr = new string[n];
            for (int i = 0; i < n; i++)
                arr[i] = MakeNetString((sbyte*)slots[i]);
            return arr;
        }

        public static unsafe string[] MakeNetArray(sbyte** strings)
        {
            return MakeNetArray((int*)strings);
        }
    }
}
