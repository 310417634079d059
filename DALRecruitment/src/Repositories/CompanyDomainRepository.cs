/*
 * Returns the company-domain look-up list as models, with the name in the requested language.
 */
using System.Collections.Generic;
using System.Linq;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class CompanyDomainRepository : ICompanyDomainRepository
    {
        private readonly RecruitmentEntities _context;

        public CompanyDomainRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        /// <summary>
        /// Untracked and ordered by code. Arabic picks Arabic_Name and any other language picks
        /// Name. An empty table gives an empty list, never null.
        /// </summary>
        public List<CompanyDomainModel> GetAll(Languages lang)
        {
            var arabic = lang == Languages.Arabic;
            return _context.CompanyDomain.AsNoTracking().OrderBy(p => p.CompanyDomainCode)
                .Select(p => new CompanyDomainModel { CompanyDomainCode = p.CompanyDomainCode, Name = arabic ? p.Arabic_Name : p.Name })
                .ToList();
        }
    }
}
