namespace Models.Base.Services.QueryFuncHelper
{
    /// <summary>
    /// A row of the department definition view; its column names are the keys of the department
    /// name labels.
    /// </summary>
    public class Gncm_DepartmentDefinitionView
    {
        public string DepartmentNameEn { get; set; }
        public string DepartmentNameAr { get; set; }
    }
}
