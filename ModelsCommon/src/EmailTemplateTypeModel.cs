namespace Models.Common
{
    /// <summary>
    /// A kind of e-mail the system sends (EmailTemplateType), belonging to a module.
    /// </summary>
    public class EmailTemplateTypeModel
    {
        public int EmailTemplateTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsEditable { get; set; }
        public int AppModuleCode { get; set; }
        public int RequestTypeCode { get; set; }
    }
}
