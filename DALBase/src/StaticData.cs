namespace DAL.Base
{
    /// <summary>
    /// Fixed codes of lookup tables.
    /// </summary>
    public static class StaticData
    {
        /// <summary>
        /// Natures of inventory items (NatureItemCode) that production uses: semi-finished
        /// items (4) and finished products (5).
        /// </summary>
        public enum ItemNatureCode
        {
            Asset = 4,
            Products = 5
        }
    }
}
