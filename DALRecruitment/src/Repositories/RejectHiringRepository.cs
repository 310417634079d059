/*
 * Lists RejectHiring rows as a code and a name, ordered by code, with the name in Arabic when lang
 * is Arabic and in English otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class RejectHiringRepository : IRejectHiringRepository
    {
        private readonly RecruitmentEntities _context;

        public RejectHiringRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        public List<RejectHiringModel> GetAll(Languages lang)
        {
            var arabic = lang == Languages.Arabic;
            // Read without change tracking; an empty table gives an empty list, not null.
            return _context.RejectHiring.AsNoTracking().OrderBy(p => p.RejectHiringCode)
                .Select(p => new RejectHiringModel { RejectHiringCode = p.RejectHiringCode, Name = arabic ? p.Arabic_Name : p.Name })
                .ToList();
        }
    }
}
