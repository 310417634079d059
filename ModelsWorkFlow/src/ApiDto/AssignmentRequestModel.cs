namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The assignment part of a master request.
    /// </summary>
    public class AssignmentRequestModel
    {
        public int? MasterRequestCode { get; set; }
    }
}
