/*
 * Reads and edits an applicant's contact entries, each tagged with a contact type and a default
 * flag. Query left-joins the contact-type lookup to add a localized type name; GetAll and GetById
 * filter the rows first. Save and Remove stage changes on the shared context without committing
 * them. ClearOtherDefaults lets a caller keep one default per applicant and contact type by
 * switching off the others in the same unit of work.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class RecruitEmployeeContactRepository : IRecruitEmployeeContactRepository
    {
        private readonly RecruitmentEntities _context;
        private RecruitEmployeeContact _saved;

        public RecruitEmployeeContactRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        public int SavedCode => _saved?.RecruitEmployeeContactCode ?? 0;

        public List<RecruitEmployeeContactModel> GetAll(Languages lang, int recruitEmployeeCode)
        {
            return Query(lang, _context.RecruitEmployeeContact.Where(p => p.RecruitEmployeeCode == recruitEmployeeCode)).ToList();
        }

        public RecruitEmployeeContactModel GetById(int code, Languages lang)
        {
            return Query(lang, _context.RecruitEmployeeContact.Where(p => p.RecruitEmployeeContactCode == code)).FirstOrDefault();
        }

        /// <summary>
        /// Finds the applicant's other default contacts of the same type, sets their flag to false
        /// on the tracked entities, and returns whether any changed. It does not read
        /// model.IsDefault, so it clears the others whatever the flag of the contact being saved.
        /// Example: contacts 10 and 11 share a type and 10 is the default; passing 11 flips 10 and
        /// returns true.
        /// </summary>
        public bool ClearOtherDefaults(RecruitEmployeeContactModel model)
        {
            // A contact without a code is compared as 0, so for a new contact no existing row with
            // a nonzero code is excluded.
            var code = model.RecruitEmployeeContactCode ?? 0;
            var others = _context.RecruitEmployeeContact.Where(p => p.RecruitEmployeeCode == model.RecruitEmployeeCode && p.ContactTypeCode == model.ContactTypeCode
                                                && p.IsDefault && p.RecruitEmployeeContactCode != code).ToList();
            others.ForEach(p => p.IsDefault = false);
            return others.Count > 0;
        }

        public void Save(RecruitEmployeeContactModel model)
        {
            var entity = model.RecruitEmployeeContactCode.HasValue ? _context.RecruitEmployeeContact.Find(model.RecruitEmployeeContactCode.Value) : null;
            if (entity == null)
            {
                entity = new RecruitEmployeeContact();
                _context.RecruitEmployeeContact.Add(entity);
            }
            entity.RecruitEmployeeCode = model.RecruitEmployeeCode;
            entity.ContactTypeCode = model.ContactTypeCode;
            entity.ContactValue = model.ContactValue;
            entity.IsDefault = model.IsDefault;
            _saved = entity;
        }

        public void Remove(int code)
        {
            var entity = _context.RecruitEmployeeContact.Find(code);
            if (entity != null)
                _context.RecruitEmployeeContact.Remove(entity);
        }

        private IQueryable<RecruitEmployeeContactModel> Query(Languages lang, IQueryable<RecruitEmployeeContact> rows)
        {
            var arabic = lang == Languages.Arabic;
            return from row in rows
                   join l0 in _context.ContactType on row.ContactTypeCode equals l0.ContactTypeCode into l0s
                   from l0 in l0s.DefaultIfEmpty()
                   orderby row.RecruitEmployeeContactCode
                   select new RecruitEmployeeContactModel
                   {
                       RecruitEmployeeContactCode = row.RecruitEmployeeContactCode,
                       RecruitEmployeeCode = row.RecruitEmployeeCode,
                       ContactTypeCode = row.ContactTypeCode,
                       ContactValue = row.ContactValue,
                       IsDefault = row.IsDefault,
                       ContactTypeName = arabic ? l0.Arabic_Name : l0.Name
                   };
        }
    }
}
