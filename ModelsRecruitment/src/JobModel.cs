namespace Models.Recruitment
{
    /// <summary>
    /// A position (job) of the organisation; IsSelected marks those an applicant chose.
    /// </summary>
    public class JobModel
    {
        public string JobCode { get; set; }
        public string Name { get; set; }
        public bool IsSelected { get; set; }
    }
}
