/*
 * Reads the endorsement text to show: the first endorsement by code, in the requested language.
 */
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class EndorsementRepository : IEndorsementRepository
    {
        private readonly RecruitmentEntities _context;

        public EndorsementRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns only the row with the lowest EndorsementCode, with both name and description
        /// switched by language. Null when the table is empty.
        /// </summary>
        public EndorsementModel GetFirst(Languages lang)
        {
            var arabic = lang == Languages.Arabic;
            return _context.Endorsement.AsNoTracking().OrderBy(p => p.EndorsementCode)
                .Select(p => new EndorsementModel
                {
                    EndorsementCode = p.EndorsementCode,
                    Name = arabic ? p.Arabic_Name : p.Name,
                    Description = arabic ? p.Arabic_Description : p.Description
                }).FirstOrDefault();
        }
    }
}
