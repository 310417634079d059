namespace BLL.WorkFlow
{
    /// <summary>
    /// Which disclaimer mail a signature action asks for, by its Approved value: the next signer
    /// (pending), an approval, or a refusal.
    /// </summary>
    public enum ResignationSignatoryLevel : byte
    {
        Direct = 0, // value not given by the first commit
        Supervisor = 1, // value not given by the first commit
        NextSupervisor = 2 // value not given by the first commit
    }
}
