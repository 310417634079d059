/*
 * Reads and edits one applicant's certificate records through a shared context. Reads go through
 * Query, which orders rows by certificate code and projects them into models; GetAll returns all
 * of one applicant's rows and GetById returns at most one. Save and Remove only stage changes on
 * the context, and nothing reaches the database until the caller saves it. SavedCode then reports
 * the key of the row last passed to Save.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class RecruitEmployeeCertificateRepository : IRecruitEmployeeCertificateRepository
    {
        private readonly RecruitmentEntities _context;
        /// <summary>
        /// Holds the last entity staged by Save. It is never cleared, so SavedCode keeps reporting
        /// it until another Save replaces it.
        /// </summary>
        private RecruitEmployeeCertificate _saved;

        public RecruitEmployeeCertificateRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        /// <summary>
        /// Reads the key as the entity holds it at call time, so a key assigned on insert shows up
        /// only after the context has saved. Before any Save it is 0.
        /// </summary>
        public int SavedCode => _saved?.RecruitEmployeeCertificateCode ?? 0;

        public List<RecruitEmployeeCertificateModel> GetAll(Languages lang, int recruitEmployeeCode)
        {
            return Query(lang, _context.RecruitEmployeeCertificate.Where(p => p.RecruitEmployeeCode == recruitEmployeeCode)).ToList();
        }

        public RecruitEmployeeCertificateModel GetById(int code, Languages lang)
        {
            return Query(lang, _context.RecruitEmployeeCertificate.Where(p => p.RecruitEmployeeCertificateCode == code)).FirstOrDefault();
        }

        public void Save(RecruitEmployeeCertificateModel model)
        {
            // A code that matches no row falls through to the insert branch below instead of
            // failing.
            var entity = model.RecruitEmployeeCertificateCode.HasValue ? _context.RecruitEmployeeCertificate.Find(model.RecruitEmployeeCertificateCode.Value) : null;
            if (entity == null)
            {
                entity = new RecruitEmployeeCertificate();
                _context.RecruitEmployeeCertificate.Add(entity);
            }
            entity.RecruitEmployeeCode = model.RecruitEmployeeCode;
            entity.CertificateName = model.CertificateName;
            entity.CertificateDate = model.CertificateDate;
            entity.CertificateFilePath = model.CertificateFilePath;
            _saved = entity;
        }

        public void Remove(int code)
        {
            var entity = _context.RecruitEmployeeCertificate.Find(code);
            if (entity != null)
                _context.RecruitEmployeeCertificate.Remove(entity);
        }

        private IQueryable<RecruitEmployeeCertificateModel> Query(Languages lang, IQueryable<RecruitEmployeeCertificate> rows)
        {
            var arabic = lang == Languages.Arabic;
            return from row in rows
                   orderby row.RecruitEmployeeCertificateCode
                   select new RecruitEmployeeCertificateModel
                   {
                       RecruitEmployeeCertificateCode = row.RecruitEmployeeCertificateCode,
                       RecruitEmployeeCode = row.RecruitEmployeeCode,
                       CertificateName = row.CertificateName,
                       CertificateDate = row.CertificateDate,
                       CertificateFilePath = row.CertificateFilePath
                   };
        }
    }
}
