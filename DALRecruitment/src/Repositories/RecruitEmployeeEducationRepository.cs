/*
 * Reads and edits an applicant's education entries: country, status, grade, major, graduation date
 * and a certificate file path. Query orders rows by education code and copies columns straight
 * into models with no lookup joins, so only codes come back, not names. GetAll and GetById filter
 * rows before Query. Save and Remove stage changes on the shared context, which the caller must
 * save before they reach the database.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class RecruitEmployeeEducationRepository : IRecruitEmployeeEducationRepository
    {
        private readonly RecruitmentEntities _context;
        /// <summary>
        /// Holds the entity from the latest Save so SavedCode can read its key after the context
        /// commits; it is never cleared.
        /// </summary>
        private RecruitEmployeeEducation _saved;

        public RecruitEmployeeEducationRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns 0 until Save has run. For a new row the key reflects only what the entity holds
        /// when read, so read it after saving changes.
        /// </summary>
        public int SavedCode => _saved?.RecruitEmployeeEducationCode ?? 0;

        public List<RecruitEmployeeEducationModel> GetAll(Languages lang, int recruitEmployeeCode)
        {
            return Query(lang, _context.RecruitEmployeeEducation.Where(p => p.RecruitEmployeeCode == recruitEmployeeCode)).ToList();
        }

        public RecruitEmployeeEducationModel GetById(int code, Languages lang)
        {
            return Query(lang, _context.RecruitEmployeeEducation.Where(p => p.RecruitEmployeeEducationCode == code)).FirstOrDefault();
        }

        public void Save(RecruitEmployeeEducationModel model)
        {
            // When the model has a code that is no longer in the table, Find returns null and the
            // record is added as a new row instead.
            var entity = model.RecruitEmployeeEducationCode.HasValue ? _context.RecruitEmployeeEducation.Find(model.RecruitEmployeeEducationCode.Value) : null;
            if (entity == null)
            {
                entity = new RecruitEmployeeEducation();
                _context.RecruitEmployeeEducation.Add(entity);
            }
            entity.RecruitEmployeeCode = model.RecruitEmployeeCode;
            entity.CountryCode = model.CountryCode;
            entity.EducationStatusCode = model.EducationStatusCode;
            entity.GradeCode = model.GradeCode;
            entity.Major = model.Major;
            // TillNow and GraduationDate are copied as given; nothing here checks them against
            // each other.
            entity.TillNow = model.TillNow;
            entity.GraduationDate = model.GraduationDate;
            entity.CertificateFilePath = model.CertificateFilePath;
            _saved = entity;
        }

        public void Remove(int code)
        {
            var entity = _context.RecruitEmployeeEducation.Find(code);
            if (entity != null)
                _context.RecruitEmployeeEducation.Remove(entity);
        }

        private IQueryable<RecruitEmployeeEducationModel> Query(Languages lang, IQueryable<RecruitEmployeeEducation> rows)
        {
            var arabic = lang == Languages.Arabic;
            return from row in rows
                   orderby row.RecruitEmployeeEducationCode
                   select new RecruitEmployeeEducationModel
                   {
                       RecruitEmployeeEducationCode = row.RecruitEmployeeEducationCode,
                       RecruitEmployeeCode = row.RecruitEmployeeCode,
                       CountryCode = row.CountryCode,
                       EducationStatusCode = row.EducationStatusCode,
                       GradeCode = row.GradeCode,
                       Major = row.Major,
                       TillNow = row.TillNow,
                       GraduationDate = row.GraduationDate,
                       CertificateFilePath = row.CertificateFilePath
                   };
        }
    }
}
