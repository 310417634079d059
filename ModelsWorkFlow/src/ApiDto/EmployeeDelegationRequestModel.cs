namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The delegation request of a master request: the delegation it asks to approve.
    /// </summary>
    public class EmployeeDelegationRequestModel
    {
        public int DelegationId { get; set; }
    }
}
