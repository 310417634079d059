/*
 * Lists VisaStatus rows as a code and a single name, ordered by code, so every call returns them
 * in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class VisaStatusRepository : IVisaStatusRepository
    {
        private readonly RecruitmentEntities _context;

        public VisaStatusRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        public List<VisaStatusModel> GetAll(Languages lang)
        {
            // Any language other than Arabic selects the English Name column.
            var arabic = lang == Languages.Arabic;
            return _context.VisaStatus.AsNoTracking().OrderBy(p => p.VisaStatusCode)
                .Select(p => new VisaStatusModel { VisaStatusCode = p.VisaStatusCode, Name = arabic ? p.Arabic_Name : p.Name })
                .ToList();
        }
    }
}
