/*
 * Reads and edits an applicant's work-experience entries. Each entry is tied to an applicant, a
 * recruitment job code, and job, company domain and company size lookups. Query left-joins those
 * three lookups to add localized names and orders by experience code; GetAll, GetById and
 * GetByRecruitJobCode narrow the rows before handing them to it. Save and Remove stage changes on
 * the shared context for the caller to commit, and SavedCode reports the key of the last entity
 * saved.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class RecruitEmployeeExperianceRepository : IRecruitEmployeeExperianceRepository
    {
        private readonly RecruitmentEntities _context;
        private RecruitEmployeeExperiance _saved;

        public RecruitEmployeeExperianceRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        public int SavedCode => _saved?.RecruitEmployeeExperianceCode ?? 0;

        public List<RecruitEmployeeExperianceModel> GetAll(Languages lang, int recruitEmployeeCode)
        {
            return Query(lang, _context.RecruitEmployeeExperiance.Where(p => p.RecruitEmployeeCode == recruitEmployeeCode)).ToList();
        }

        public RecruitEmployeeExperianceModel GetById(int code, Languages lang)
        {
            return Query(lang, _context.RecruitEmployeeExperiance.Where(p => p.RecruitEmployeeExperianceCode == code)).FirstOrDefault();
        }

        /// <summary>
        /// Always projects English names, whatever language the caller uses. If the applicant has
        /// several entries for the same recruitment job, ordering by code makes it return the
        /// lowest-coded one; it returns null when there are none.
        /// </summary>
        public RecruitEmployeeExperianceModel GetByRecruitJobCode(int recruitJobCode, int recruitEmployeeCode)
        {
            return Query(Languages.English, _context.RecruitEmployeeExperiance.Where(p => p.RecruitJobCode == recruitJobCode && p.RecruitEmployeeCode == recruitEmployeeCode))
                .FirstOrDefault();
        }

        public void Save(RecruitEmployeeExperianceModel model)
        {
            // A missing code, or a code with no matching row, leads to an insert, so editing a
            // deleted entry adds it back as a new row.
            var entity = model.RecruitEmployeeExperianceCode.HasValue ? _context.RecruitEmployeeExperiance.Find(model.RecruitEmployeeExperianceCode.Value) : null;
            if (entity == null)
            {
                entity = new RecruitEmployeeExperiance();
                _context.RecruitEmployeeExperiance.Add(entity);
            }
            entity.RecruitEmployeeCode = model.RecruitEmployeeCode;
            entity.RecruitJobCode = model.RecruitJobCode;
            entity.JobCode = model.JobCode;
            entity.CompanyName = model.CompanyName;
            entity.CompanyDomainCode = model.CompanyDomainCode;
            entity.CompanySizeCode = model.CompanySizeCode;
            entity.FromDate = model.FromDate;
            entity.ToDate = model.ToDate;
            _saved = entity;
        }

        public void Remove(int code)
        {
            var entity = _context.RecruitEmployeeExperiance.Find(code);
            if (entity != null)
                _context.RecruitEmployeeExperiance.Remove(entity);
        }

        private IQueryable<RecruitEmployeeExperianceModel> Query(Languages lang, IQueryable<RecruitEmployeeExperiance> rows)
        {
            var arabic = lang == Languages.Arabic;
            return from row in rows
                   join l0 in _context.Job on row.JobCode equals l0.JobCode into l0s
                   from l0 in l0s.DefaultIfEmpty()
                   join l1 in _context.CompanyDomain on row.CompanyDomainCode equals (int?)l1.CompanyDomainCode into l1s
                   from l1 in l1s.DefaultIfEmpty()
                   join l2 in _context.CompanySize on row.CompanySizeCode equals (int?)l2.CompanySizeCode into l2s
                   from l2 in l2s.DefaultIfEmpty()
                   orderby row.RecruitEmployeeExperianceCode
                   select new RecruitEmployeeExperianceModel
                   {
                       RecruitEmployeeExperianceCode = row.RecruitEmployeeExperianceCode,
                       RecruitEmployeeCode = row.RecruitEmployeeCode,
                       RecruitJobCode = row.RecruitJobCode,
                       JobCode = row.JobCode,
                       CompanyName = row.CompanyName,
                       CompanyDomainCode = row.CompanyDomainCode,
                       CompanySizeCode = row.CompanySizeCode,
                       FromDate = row.FromDate,
                       ToDate = row.ToDate,
                       JobName = arabic ? l0.Arabic_Name : l0.Name,
                       CompanyDomainName = arabic ? l1.Arabic_Name : l1.Name,
                       CompanySizeName = arabic ? l2.Arabic_Name : l2.Name
                   };
        }
    }
}
