// Named in the DAL namespace by the web's registrations; kept in the business layer, which the
// DAL implements (see IJobRepository).
namespace DAL.Recruitment.Repositories
{
    public interface IRecDashboardRepository
    {
    }
}
