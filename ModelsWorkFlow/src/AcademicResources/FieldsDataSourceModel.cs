namespace Models.WorkFlow.AcademicResources
{
    /// <summary>
    /// A data source a request form field may take its list of values from.
    /// </summary>
    public class FieldsDataSourceModel
    {
        public int DataSourceId { get; set; }
        public string DataSourceName { get; set; }
    }
}
