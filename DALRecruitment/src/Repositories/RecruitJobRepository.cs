/*
 * Reads recruitment jobs, their ordered offer parameters and a foreign user's application and
 * undeclared-position counts, and can stage the removal of all job data. RemoveAll only marks rows
 * deleted in the shared context; they leave the database when that context saves.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class RecruitJobRepository : IRecruitJobRepository
    {
        private readonly RecruitmentEntities _context;

        public RecruitJobRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        public RecruitJobModel GetById(int recruitJobCode, Languages lang)
        {
            var arabic = lang == Languages.Arabic;
            // Returns null when no job has this code; Name is the Arabic or English name according
            // to lang.
            return _context.RecruitJob.AsNoTracking().Where(p => p.RecruitJobCode == recruitJobCode)
                .Select(p => new RecruitJobModel
                {
                    RecruitJobCode = p.RecruitJobCode,
                    PositionCode = p.PositionCode,
                    Name = arabic ? p.Arabic_Name : p.Name,
                    IsOnline = p.IsOnline,
                    UserCodeResponsibleEvaluation = p.UserCodeResponsibleEvaluation
                }).FirstOrDefault();
        }

        public List<RecruitJobOfferParameterModel> GetJobOfferParameters(int recruitJobCode)
        {
            // Only parameters with a matching JobOfferParameter row are returned, and both names
            // come back so the caller picks the language. Steps that share a StepNumber have no
            // fixed order among themselves.
            return (from jobParameter in _context.RecruitJobOfferParameter.AsNoTracking()
                    where jobParameter.RecruitJobCode == recruitJobCode
                    join parameter in _context.JobOfferParameter on jobParameter.JobOfferParameterCode equals parameter.JobOfferParameterCode
                    orderby jobParameter.StepNumber
                    select new RecruitJobOfferParameterModel
                    {
                        RecruitJobCode = jobParameter.RecruitJobCode,
                        JobOfferParameterCode = parameter.JobOfferParameterCode,
                        StepNumber = jobParameter.StepNumber,
                        ParameterType = parameter.ParameterType,
                        Name = parameter.Name,
                        Arabic_Name = parameter.Arabic_Name
                    }).ToList();
        }

        public int CountApplications(int foreignerUserCode)
        {
            // Counts the user's applications over every job, not one job.
            return _context.ApplyForJob.Count(p => p.ForeignerUserCode == foreignerUserCode);
        }

        public int CountUndeclaredPositions(int foreignerUserCode)
        {
            // Reaches the user through RecruitEmployee, since undeclared positions are keyed by
            // employee code rather than user code.
            return (from position in _context.RecruitEmployeeUndeclaredPosition
                    join employee in _context.RecruitEmployee on position.RecruitEmployeeCode equals employee.RecruitEmployeeCode
                    where employee.ForeignerUserCode == foreignerUserCode
                    select position.RecruitEmployeeUndeclaredPositionCode).Count();
        }

        public void RemoveAll()
        {
            // Empties every job-related set, listed from detail and answer rows up to RecruitJob
            // last. Each RemoveRange enumerates its set, so the rows are loaded into the context
            // to be marked Deleted.
            _context.JobOfferDetail.RemoveRange(_context.JobOfferDetail);
            _context.JobOffer.RemoveRange(_context.JobOffer);
            _context.RecruitJobOfferParameter.RemoveRange(_context.RecruitJobOfferParameter);
            _context.JobQuestionAnswer.RemoveRange(_context.JobQuestionAnswer);
            _context.RecruitJobQuestion.RemoveRange(_context.RecruitJobQuestion);
            _context.ApplyForJob.RemoveRange(_context.ApplyForJob);
            // Only experience rows tied to a job are removed; those with no RecruitJobCode stay.
            _context.RecruitEmployeeExperiance.RemoveRange(_context.RecruitEmployeeExperiance.Where(p => p.RecruitJobCode != null));
            _context.RecruitJob.RemoveRange(_context.RecruitJob);
        }
    }
}
