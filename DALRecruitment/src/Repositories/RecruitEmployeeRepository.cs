/*
 * Reads and writes the main applicant record, which is linked to a foreigner user and carries
 * personal details, file paths and several status codes. Query reads rows without change tracking,
 * left-joins visa status to add a localized VisaStatusName, and orders by applicant code. Lookups
 * by foreigner user or by applicant code both return the first match or null. Save updates the
 * tracked row or adds a new one on the shared context for the caller to commit, and SavedCode then
 * reports its key.
 */
using System.Data.Entity;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class RecruitEmployeeRepository : IRecruitEmployeeRepository
    {
        private readonly RecruitmentEntities _context;
        private RecruitEmployee _saved;

        public RecruitEmployeeRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns 0 before any Save; otherwise it returns the applicant key as the saved entity
        /// holds it at the time of reading.
        /// </summary>
        public int SavedCode => _saved?.RecruitEmployeeCode ?? 0;

        public RecruitEmployeeModel GetByForeignerUser(int foreignerUserCode, Languages lang)
        {
            // If several applicant rows share a foreigner user, the one with the lowest applicant
            // code is returned.
            return Query(lang, _context.RecruitEmployee.Where(p => p.ForeignerUserCode == foreignerUserCode)).FirstOrDefault();
        }

        public RecruitEmployeeModel GetById(int recruitEmployeeCode, Languages lang)
        {
            return Query(lang, _context.RecruitEmployee.Where(p => p.RecruitEmployeeCode == recruitEmployeeCode)).FirstOrDefault();
        }

        public void Save(RecruitEmployeeModel model)
        {
            // A code of 0 or less, or one Find cannot resolve, makes this an insert.
            var entity = model.RecruitEmployeeCode > 0 ? _context.RecruitEmployee.Find(model.RecruitEmployeeCode) : null;
            if (entity == null)
            {
                entity = new RecruitEmployee();
                _context.RecruitEmployee.Add(entity);
            }
            entity.ForeignerUserCode = model.ForeignerUserCode;
            entity.Name = model.Name;
            entity.Arabic_Name = model.Arabic_Name;
            entity.Email = model.Email;
            entity.PhoneNumber = model.PhoneNumber;
            entity.CountryCode = model.CountryCode;
            entity.CityCode = model.CityCode;
            entity.NationalityCode = model.NationalityCode;
            entity.MaritalStatusCode = model.MaritalStatusCode;
            entity.MilitaryStatusCode = model.MilitaryStatusCode;
            entity.VisaStatusCode = model.VisaStatusCode;
            entity.CVFilePath = model.CVFilePath;
            entity.PersonalPhoto = model.PersonalPhoto;
            _saved = entity;
        }

        private IQueryable<RecruitEmployeeModel> Query(Languages lang, IQueryable<RecruitEmployee> rows)
        {
            var arabic = lang == Languages.Arabic;
            // Rows are read without tracking, which suits the projection into new models; Save
            // gets its own tracked entity through Find.
            return from row in rows.AsNoTracking()
                   join visa in _context.VisaStatus on row.VisaStatusCode equals (int?)visa.VisaStatusCode into visas
                   from visa in visas.DefaultIfEmpty()
                   orderby row.RecruitEmployeeCode
                   select new RecruitEmployeeModel
                   {
                       RecruitEmployeeCode = row.RecruitEmployeeCode,
                       ForeignerUserCode = row.ForeignerUserCode,
                       Name = row.Name,
                       Arabic_Name = row.Arabic_Name,
                       Email = row.Email,
                       PhoneNumber = row.PhoneNumber,
                       CountryCode = row.CountryCode,
                       CityCode = row.CityCode,
                       NationalityCode = row.NationalityCode,
                       MaritalStatusCode = row.MaritalStatusCode,
                       MilitaryStatusCode = row.MilitaryStatusCode,
                       VisaStatusCode = row.VisaStatusCode,
                       VisaStatusName = arabic ? visa.Arabic_Name : visa.Name,
                       CVFilePath = row.CVFilePath,
                       PersonalPhoto = row.PersonalPhoto
                   };
        }
    }
}
