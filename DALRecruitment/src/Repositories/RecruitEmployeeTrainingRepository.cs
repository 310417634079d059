/*
 * Reads and edits an applicant's training courses, each with a course name, date range and
 * certificate file path. Query orders rows by training code and copies columns into models with no
 * joins; GetAll filters by applicant and GetById by training code, returning null when absent.
 * Save and Remove stage changes on the shared context, which the caller must save. SavedCode
 * reports the key of the last saved course.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class RecruitEmployeeTrainingRepository : IRecruitEmployeeTrainingRepository
    {
        private readonly RecruitmentEntities _context;
        /// <summary>
        /// Holds the entity most recently staged by Save, kept so its key can be read after the
        /// context saves.
        /// </summary>
        private RecruitEmployeeTraining _saved;

        public RecruitEmployeeTrainingRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        public int SavedCode => _saved?.RecruitEmployeeTrainingCode ?? 0;

        public List<RecruitEmployeeTrainingModel> GetAll(Languages lang, int recruitEmployeeCode)
        {
            return Query(lang, _context.RecruitEmployeeTraining.Where(p => p.RecruitEmployeeCode == recruitEmployeeCode)).ToList();
        }

        public RecruitEmployeeTrainingModel GetById(int code, Languages lang)
        {
            return Query(lang, _context.RecruitEmployeeTraining.Where(p => p.RecruitEmployeeTrainingCode == code)).FirstOrDefault();
        }

        public void Save(RecruitEmployeeTrainingModel model)
        {
            // Updates the tracked row when the code resolves; a null or unresolved code adds a new
            // row.
            var entity = model.RecruitEmployeeTrainingCode.HasValue ? _context.RecruitEmployeeTraining.Find(model.RecruitEmployeeTrainingCode.Value) : null;
            if (entity == null)
            {
                entity = new RecruitEmployeeTraining();
                _context.RecruitEmployeeTraining.Add(entity);
            }
            entity.RecruitEmployeeCode = model.RecruitEmployeeCode;
            entity.CourseName = model.CourseName;
            // FromDate and ToDate are stored as given; no ordering between them is checked here.
            entity.FromDate = model.FromDate;
            entity.ToDate = model.ToDate;
            entity.CertificateFilePath = model.CertificateFilePath;
            _saved = entity;
        }

        public void Remove(int code)
        {
            // Removing an unknown code does nothing. A found entity is only marked deleted until
            // the context is saved.
            var entity = _context.RecruitEmployeeTraining.Find(code);
            if (entity != null)
                _context.RecruitEmployeeTraining.Remove(entity);
        }

        private IQueryable<RecruitEmployeeTrainingModel> Query(Languages lang, IQueryable<RecruitEmployeeTraining> rows)
        {
            var arabic = lang == Languages.Arabic;
            return from row in rows
                   orderby row.RecruitEmployeeTrainingCode
                   select new RecruitEmployeeTrainingModel
                   {
                       RecruitEmployeeTrainingCode = row.RecruitEmployeeTrainingCode,
                       RecruitEmployeeCode = row.RecruitEmployeeCode,
                       CourseName = row.CourseName,
                       FromDate = row.FromDate,
                       ToDate = row.ToDate,
                       CertificateFilePath = row.CertificateFilePath
                   };
        }
    }
}
