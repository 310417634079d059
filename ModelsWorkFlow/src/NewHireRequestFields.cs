namespace Models.WorkFlow
{
    /// <summary>
    /// The values a new hire request mail template can show.
    /// </summary>
    public class NewHireRequestFields
    {
        public string EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string SignatoryName { get; set; }
        public string SignatoryNameAr { get; set; }
        public string ReceiverUserNameAr { get; set; }
        public string ReceiverUserNameEn { get; set; }
        public string SignatureLink { get; set; }
    }
}
