/*
 * Lists company domains for a language; CompanyDomainService delegates this to its repository.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public interface ICompanyDomainService
    {
        List<CompanyDomainModel> GetAll(Languages lang);
    }
}
