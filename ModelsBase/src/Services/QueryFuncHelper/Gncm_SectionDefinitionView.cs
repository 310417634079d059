namespace Models.Base.Services.QueryFuncHelper
{
    /// <summary>
    /// A row of the section definition view; its column names are the keys of the section name
    /// labels.
    /// </summary>
    public class Gncm_SectionDefinitionView
    {
        public string SectionNameEn { get; set; }
        public string SectionNameAr { get; set; }
    }
}
