/*
 * Lists RecruitRequiredFile rows as a code and one name, ordered by code, with the Arabic or
 * English name chosen by lang.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class RecruitRequiredFileRepository : IRecruitRequiredFileRepository
    {
        private readonly RecruitmentEntities _context;

        public RecruitRequiredFileRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        public List<RecruitRequiredFileModel> GetAll(Languages lang)
        {
            var arabic = lang == Languages.Arabic;
            // Ordering by code keeps the list in the same order on every call; the language choice
            // is one flag fixed before the query runs.
            return _context.RecruitRequiredFile.AsNoTracking().OrderBy(p => p.RecruitRequiredFileCode)
                .Select(p => new RecruitRequiredFileModel { RecruitRequiredFileCode = p.RecruitRequiredFileCode, Name = arabic ? p.Arabic_Name : p.Name })
                .ToList();
        }
    }
}
