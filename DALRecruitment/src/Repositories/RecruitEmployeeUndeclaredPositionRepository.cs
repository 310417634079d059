/*
 * Records which positions an applicant has asked for, and checks whether the applicant has since
 * applied for a job on one of them. Query left-joins Job on the position code for a localized
 * position name and orders by request code. GetAll, GetById and GetAllRecruitEmployeeUndeclare
 * filter rows first, and the last also sets IsAppliedForJob. Save and Remove stage changes on the
 * shared context for the caller to commit, with SavedCode reporting the key of the last saved
 * request.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class RecruitEmployeeUndeclaredPositionRepository : IRecruitEmployeeUndeclaredPositionRepository
    {
        private readonly RecruitmentEntities _context;
        private RecruitEmployeeUndeclaredPosition _saved;

        public RecruitEmployeeUndeclaredPositionRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        public int SavedCode => _saved?.RecruitEmployeeUndeclaredPositionCode ?? 0;

        public List<RecruitEmployeeUndeclaredPositionModel> GetAll(Languages lang, int recruitEmployeeCode)
        {
            return Query(lang, _context.RecruitEmployeeUndeclaredPosition.Where(p => p.RecruitEmployeeCode == recruitEmployeeCode)).ToList();
        }

        public RecruitEmployeeUndeclaredPositionModel GetById(int code, Languages lang)
        {
            return Query(lang, _context.RecruitEmployeeUndeclaredPosition.Where(p => p.RecruitEmployeeUndeclaredPositionCode == code)).FirstOrDefault();
        }

        /// <summary>
        /// The applicant's request for the position, marked IsAppliedForJob when the applicant has
        /// since applied for a job published on that position.
        /// </summary>
        public RecruitEmployeeUndeclaredPositionModel GetAllRecruitEmployeeUndeclare(string positionCode, int recruitEmployeeCode)
        {
            // Names are always in English here. If there are several requests for the same
            // position, the lowest-coded one is returned.
            var model = Query(Languages.English, _context.RecruitEmployeeUndeclaredPosition.Where(p => p.PositionCode == positionCode && p.RecruitEmployeeCode == recruitEmployeeCode))
                .FirstOrDefault();
            // If there is no request, null is returned and the application check below is skipped.
            if (model != null)
            {
                // Walks from the applicant to its foreigner user, that user's applications, and
                // the recruitment job each one targets. Any becomes an existence test, so one
                // matching application is enough. Example: applicant 7 with foreigner user 30 has
                // an application for a job whose PositionCode equals positionCode, so the flag is
                // true.
                model.IsAppliedForJob = (from employee in _context.RecruitEmployee
                                         where employee.RecruitEmployeeCode == recruitEmployeeCode
                                         join apply in _context.ApplyForJob on employee.ForeignerUserCode equals apply.ForeignerUserCode
                                         join job in _context.RecruitJob on apply.RecruitJobCode equals job.RecruitJobCode
                                         where job.PositionCode == positionCode
                                         select apply.ApplyForJobCode).Any();
            }
            return model;
        }

        public void Save(RecruitEmployeeUndeclaredPositionModel model)
        {
            // A null code, or one with no row, adds a new request rather than updating an existing
            // one.
            var entity = model.RecruitEmployeeUndeclaredPositionCode.HasValue ? _context.RecruitEmployeeUndeclaredPosition.Find(model.RecruitEmployeeUndeclaredPositionCode.Value) : null;
            if (entity == null)
            {
                entity = new RecruitEmployeeUndeclaredPosition();
                _context.RecruitEmployeeUndeclaredPosition.Add(entity);
            }
            entity.RecruitEmployeeCode = model.RecruitEmployeeCode;
            entity.PositionCode = model.PositionCode;
            _saved = entity;
        }

        public void Remove(int code)
        {
            var entity = _context.RecruitEmployeeUndeclaredPosition.Find(code);
            if (entity != null)
                _context.RecruitEmployeeUndeclaredPosition.Remove(entity);
        }

        private IQueryable<RecruitEmployeeUndeclaredPositionModel> Query(Languages lang, IQueryable<RecruitEmployeeUndeclaredPosition> rows)
        {
            var arabic = lang == Languages.Arabic;
            return from row in rows
                   join l0 in _context.Job on row.PositionCode equals l0.JobCode into l0s
                   from l0 in l0s.DefaultIfEmpty()
                   orderby row.RecruitEmployeeUndeclaredPositionCode
                   select new RecruitEmployeeUndeclaredPositionModel
                   {
                       RecruitEmployeeUndeclaredPositionCode = row.RecruitEmployeeUndeclaredPositionCode,
                       RecruitEmployeeCode = row.RecruitEmployeeCode,
                       PositionCode = row.PositionCode,
                       PositionName = arabic ? l0.Arabic_Name : l0.Name
                   };
        }
    }
}
