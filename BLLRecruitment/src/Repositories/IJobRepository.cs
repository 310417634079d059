using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

// The web's registrations name this interface in the DAL namespace. It lives here, beside the
// service that uses it, because DAL.Recruitment implements the business layer's interfaces and
// so cannot be referenced by it.
namespace DAL.Recruitment.Repositories
{
    public interface IJobRepository
    {
        List<JobModel> GetAll(Languages lang);

        List<JobModel> GetNotOnlineJobs(Languages lang);

        List<string> GetUndeclaredPositionCodes(int recruitEmployeeCode);
    }
}
