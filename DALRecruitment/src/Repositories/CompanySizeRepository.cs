/*
 * Returns the company-size look-up list: each size with its employee-count bounds and its name in
 * the requested language.
 */
using System.Collections.Generic;
using System.Linq;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class CompanySizeRepository : ICompanySizeRepository
    {
        private readonly RecruitmentEntities _context;

        public CompanySizeRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        /// <summary>
        /// Ordered by code. Arabic picks Arabic_Name and any other language picks Name.
        /// FromEmployeesNumber and ToEmployeesNumber are copied as stored.
        /// </summary>
        public List<CompanySizeModel> GetAll(Languages lang)
        {
            var arabic = lang == Languages.Arabic;
            return _context.CompanySize.AsNoTracking().OrderBy(p => p.CompanySizeCode)
                .Select(p => new CompanySizeModel { CompanySizeCode = p.CompanySizeCode, Name = arabic ? p.Arabic_Name : p.Name, FromEmployeesNumber = p.FromEmployeesNumber, ToEmployeesNumber = p.ToEmployeesNumber })
                .ToList();
        }
    }
}
