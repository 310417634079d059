namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// A division as the work flow API returns it on a request's old and new division.
    /// </summary>
    public class ApiDivisionModel
    {
        public string Name { get; set; }
        public string ArabicName { get; set; }
    }
}
