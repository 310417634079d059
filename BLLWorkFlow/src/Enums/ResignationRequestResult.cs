namespace BLL.WorkFlow
{
    /// <summary>
    /// The result of ResignationRequestRepository.ValidateResignationRequest.
    /// </summary>
    public enum ResignationRequestResult
    {
        ValidRequest = 0, // value not given by the first commit
        EmpHaveResignationRequest = 1, // value not given by the first commit
        EmpHaveOtherRequests = 2 // value not given by the first commit
    }
}
