/*
 * Reads and edits the references an applicant lists, each with a name, phone number and email.
 * Query orders rows by reference code and copies them into models without joins; GetAll returns
 * one applicant's references and GetById returns at most one, or null. Save and Remove only stage
 * changes on the shared context. SavedCode gives the key of the last saved entity once the caller
 * has committed.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class RecruitEmployeeReferenceRepository : IRecruitEmployeeReferenceRepository
    {
        private readonly RecruitmentEntities _context;
        /// <summary>
        /// Set by each Save and never reset; it holds the tracked entity so its key can be read
        /// after commit.
        /// </summary>
        private RecruitEmployeeReference _saved;

        public RecruitEmployeeReferenceRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        public int SavedCode => _saved?.RecruitEmployeeReferenceCode ?? 0;

        public List<RecruitEmployeeReferenceModel> GetAll(Languages lang, int recruitEmployeeCode)
        {
            return Query(lang, _context.RecruitEmployeeReference.Where(p => p.RecruitEmployeeCode == recruitEmployeeCode)).ToList();
        }

        public RecruitEmployeeReferenceModel GetById(int code, Languages lang)
        {
            return Query(lang, _context.RecruitEmployeeReference.Where(p => p.RecruitEmployeeReferenceCode == code)).FirstOrDefault();
        }

        public void Save(RecruitEmployeeReferenceModel model)
        {
            // A null code, or one that Find cannot resolve, makes this an insert; otherwise the
            // tracked row is updated in place.
            var entity = model.RecruitEmployeeReferenceCode.HasValue ? _context.RecruitEmployeeReference.Find(model.RecruitEmployeeReferenceCode.Value) : null;
            if (entity == null)
            {
                entity = new RecruitEmployeeReference();
                _context.RecruitEmployeeReference.Add(entity);
            }
            entity.RecruitEmployeeCode = model.RecruitEmployeeCode;
            entity.Name = model.Name;
            entity.PhoneNumber = model.PhoneNumber;
            entity.Email = model.Email;
            _saved = entity;
        }

        public void Remove(int code)
        {
            // Find checks entities already tracked by the context before querying. A code with no
            // row is ignored rather than raising an error.
            var entity = _context.RecruitEmployeeReference.Find(code);
            if (entity != null)
                _context.RecruitEmployeeReference.Remove(entity);
        }

        private IQueryable<RecruitEmployeeReferenceModel> Query(Languages lang, IQueryable<RecruitEmployeeReference> rows)
        {
            var arabic = lang == Languages.Arabic;
            return from row in rows
                   orderby row.RecruitEmployeeReferenceCode
                   select new RecruitEmployeeReferenceModel
                   {
                       RecruitEmployeeReferenceCode = row.RecruitEmployeeReferenceCode,
                       RecruitEmployeeCode = row.RecruitEmployeeCode,
                       Name = row.Name,
                       PhoneNumber = row.PhoneNumber,
                       Email = row.Email
                   };
        }
    }
}
