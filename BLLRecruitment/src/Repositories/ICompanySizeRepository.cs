using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

// Named in the DAL namespace by the web's registrations; kept in the business layer, which the
// DAL implements (see IJobRepository).
namespace DAL.Recruitment.Repositories
{
    public interface ICompanySizeRepository
    {
        List<CompanySizeModel> GetAll(Languages lang);
    }
}
