namespace DALTATOWeb.Helper.ConstantsAndUtilities
{
    /// <summary>
    /// Values shared by the data layers: the stored language id of Arabic and the row state of a
    /// deleted row.
    /// </summary>
    public static class DALTATOSharedConstantsAndUtilities
    {
        public const int LanguageIdAr = 1;

        public enum RowStatus
        {
            Deleted = 2
        }
    }
}
