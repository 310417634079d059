namespace Models.BasicData
{
    /// <summary>
    /// A category of the organisation structure (its colours and font in the chart); an
    /// OrganizationCategoryCode marks an existing record.
    /// </summary>
    public class OrganizationCategoryModel
    {
        public int? OrganizationCategoryCode { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        public global::Models.Base.CreateModifyModel Audit { get; set; }
    }
}
