/*
 * Turns the ContactType and SkillLevel tables into generic LookupModel lists of code, English name
 * and Arabic name, each ordered by its code.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;

namespace DAL.Recruitment.Repositories
{
    public class RecruitmentLookupRepository : IRecruitmentLookupRepository
    {
        private readonly RecruitmentEntities _context;

        public RecruitmentLookupRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        public List<LookupModel> GetContactTypes()
        {
            // Both names are returned, so unlike the single-name lists the caller picks the
            // language; a table with no rows gives an empty list.
            return _context.ContactType.AsNoTracking().OrderBy(p => p.ContactTypeCode)
                .Select(p => new LookupModel { LookupCode = p.ContactTypeCode, LookupName = p.Name, LookupNameAr = p.Arabic_Name })
                .ToList();
        }

        public List<LookupModel> GetSkillLevels()
        {
            return _context.SkillLevel.AsNoTracking().OrderBy(p => p.SkillLevelCode)
                .Select(p => new LookupModel { LookupCode = p.SkillLevelCode, LookupName = p.Name, LookupNameAr = p.Arabic_Name })
                .ToList();
        }
    }
}
