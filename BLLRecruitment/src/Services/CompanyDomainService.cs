/*
 * Lists company domains. GetAll passes the language straight to a repository from the DAL
 * namespace and returns its list unchanged, with no filtering, sorting or caching here.
 */
using System.Collections.Generic;
using DAL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace BLL.Recruitment.Services
{
    public class CompanyDomainService : ICompanyDomainService
    {
        private readonly ICompanyDomainRepository _repository;

        public CompanyDomainService(ICompanyDomainRepository repository)
        {
            _repository = repository;
        }

        public List<CompanyDomainModel> GetAll(Languages lang)
        {
            return _repository.GetAll(lang);
        }
    }
}
