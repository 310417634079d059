namespace Models.Common
{
    /// <summary>
    /// A language the branch shows its screens in (SystemLanguage): its symbol ("ar", "en", ...)
    /// and text direction ("rtl"/"ltr"); SecondDirection is the direction of the second language
    /// shown beside it.
    /// </summary>
    public class SystemLanguageModel
    {
        public int LanguageCode { get; set; }
        public string Name { get; set; }
        public string Symbol { get; set; }
        public string Direction { get; set; }
        public string SecondDirection { get; set; }
    }
}
