namespace DALTATOArchitectureBase.Domain.Services
{
    /// <summary>
    /// Marks a domain service: the business rules of one aggregate, run over its repositories.
    /// </summary>
    public interface IDomainService
    {
    }
}
