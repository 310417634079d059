namespace DALTATOArchitectureBase.Application.Services
{
    /// <summary>
    /// Marks an application service: the entry point of a use case, which calls domain services
    /// and commits the unit of work.
    /// </summary>
    public interface IApplicationService
    {
    }
}
