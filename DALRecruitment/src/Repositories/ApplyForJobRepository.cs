/*
 * Reads and updates a candidate's job applications, found by ForeignerUserCode and RecruitJobCode.
 * Both readers go through Query, which adds the job name in the chosen language and puts the
 * newest application first. Edit changes a tracked row, which is stored only when the context
 * saves, as RecruitmentUoW.Commit does.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class ApplyForJobRepository : IApplyForJobRepository
    {
        private readonly RecruitmentEntities _context;

        public ApplyForJobRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns every application of the candidate, latest ApplyDate first, or an empty list
        /// when there is none.
        /// </summary>
        public List<ApplyForJobModel> GetByForeignerUser(Languages lang, int foreignerUserCode)
        {
            return Query(lang, _context.ApplyForJob.Where(p => p.ForeignerUserCode == foreignerUserCode)).ToList();
        }

        /// <summary>
        /// The job name is always in English. If several rows match the pair, the latest ApplyDate
        /// wins; null comes back when none match.
        /// </summary>
        public ApplyForJobModel GetByAppliedJob(int foreignerUserCode, int recruitJobCode)
        {
            return Query(Languages.English, _context.ApplyForJob.Where(p => p.ForeignerUserCode == foreignerUserCode && p.RecruitJobCode == recruitJobCode))
                .FirstOrDefault();
        }

        public bool Edit(ApplyForJobModel model)
        {
            // A tracked lookup, unlike Query, so SaveChanges picks up the assignments below;
            // nothing is written here.
            var entity = _context.ApplyForJob.FirstOrDefault(p => p.ForeignerUserCode == model.ForeignerUserCode && p.RecruitJobCode == model.RecruitJobCode);
            if (entity == null)
                return false;
            // Only submission state, grade and question flags are copied; ApplyDate and IsHired
            // keep their stored values.
            entity.IsSubmitted = model.IsSubmitted;
            entity.SubmissionDate = model.SubmissionDate;
            entity.SubmissionDateHijri = model.SubmissionDateHijri;
            entity.TotalGrade = model.TotalGrade;
            entity.HaveQuestion = model.HaveQuestion;
            entity.KillerQuestion = model.killerQuestion;
            return true;
        }

        private IQueryable<ApplyForJobModel> Query(Languages lang, IQueryable<ApplyForJob> rows)
        {
            var arabic = lang == Languages.Arabic;
            // Left join: an application whose RecruitJob row is missing still comes back, with a
            // null RecruitJobName.
            return from apply in rows.AsNoTracking()
                   join job in _context.RecruitJob on apply.RecruitJobCode equals job.RecruitJobCode into jobs
                   from job in jobs.DefaultIfEmpty()
                   orderby apply.ApplyDate descending
                   select new ApplyForJobModel
                   {
                       ApplyForJobCode = apply.ApplyForJobCode,
                       ForeignerUserCode = apply.ForeignerUserCode,
                       RecruitJobCode = apply.RecruitJobCode,
                       RecruitJobName = arabic ? job.Arabic_Name : job.Name,
                       ApplyDate = apply.ApplyDate,
                       IsSubmitted = apply.IsSubmitted,
                       SubmissionDate = apply.SubmissionDate,
                       SubmissionDateHijri = apply.SubmissionDateHijri,
                       TotalGrade = apply.TotalGrade,
                       HaveQuestion = apply.HaveQuestion,
                       killerQuestion = apply.KillerQuestion,
                       IsHired = apply.IsHired
                   };
        }
    }
}
