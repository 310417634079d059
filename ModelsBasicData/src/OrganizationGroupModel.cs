namespace Models.BasicData
{
    /// <summary>
    /// A group of the organisation structure; an OrganizationGroupCode marks an existing record.
    /// </summary>
    public class OrganizationGroupModel
    {
        public int? OrganizationGroupCode { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        public global::Models.Base.CreateModifyModel Audit { get; set; }
    }
}
