namespace Models.Common
{
    /// <summary>
    /// A department of the branch database, as the department lists of the site show it.
    /// </summary>
    public class DepartmentModel
    {
        public string DepartmentCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
