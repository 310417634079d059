namespace Models.Dashboard
{
    /// <summary>
    /// A label (a link to a screen) shown in a category of the general dashboard (table DashboardCategoriesLabels).
    /// </summary>
    public class DashboardCategoryLabelModel
    {
        public int DashboardCategoryLabelCode { get; set; }
        public int DashboardCategoryCode { get; set; }
        public string LabelEn { get; set; }
        public string LabelAr { get; set; }
        public int Sequence { get; set; }
        public string AreaName { get; set; }
        public string ControllerName { get; set; }
        public string ActionName { get; set; }
        public int? SecurityPrivilegeID { get; set; }
        public bool IsVisable { get; set; }
        public bool IsShowYearMonth { get; set; }
    }
}
