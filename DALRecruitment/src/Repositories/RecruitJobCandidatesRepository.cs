/*
 * Reads what the candidate side of a job needs: the job offers a foreign user holds for one job,
 * through a JobOfferRepository built on the same context, and the candidate's name, Arabic name
 * and email from RecruitEmployee.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class RecruitJobCandidatesRepository : IRecruitJobCandidatesRepository
    {
        private readonly RecruitmentEntities _context;

        public RecruitJobCandidatesRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        public List<JobOfferModel> GetJobOffers(int recruitJobCode, int foreignerUserCode, Languages lang)
        {
            // Fetches all of the user's offers in the given language, then keeps only those of
            // this job; the result is an empty list when none match.
            return new JobOfferRepository(_context).GetByForeignerUser(foreignerUserCode, lang)
                .Where(p => p.RecruitJobCode == recruitJobCode).ToList();
        }

        public RecruitEmployeeModel GetCandidateNameAndEmail(int foreignerUserCode)
        {
            // Returns null when no RecruitEmployee row has this user code.
            return _context.RecruitEmployee.AsNoTracking().Where(p => p.ForeignerUserCode == foreignerUserCode)
                .Select(p => new RecruitEmployeeModel
                {
                    ForeignerUserCode = p.ForeignerUserCode,
                    Name = p.Name,
                    Arabic_Name = p.Arabic_Name,
                    Email = p.Email
                }).FirstOrDefault();
        }
    }
}
