namespace DALTATO.Utilities
{
    /// <summary>
    /// Reads a stored flag byte as a bool.
    /// </summary>
    public static class ByteExtensions
    {
        /// <summary>
        /// 0 is false, any other value true.
        /// </summary>
        public static bool ToBool(this byte value)
        {
            return value != 0;
        }
    }
}
