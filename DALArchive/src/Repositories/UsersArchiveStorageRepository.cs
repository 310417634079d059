/*
 * Reads and updates per-user archive storage quotas through the Entity Framework context given to
 * the constructor. Employee listings join employees, their security users and sections. Save
 * copies quota sizes onto tracked security-user rows. Used space is the sum of file sizes in a
 * user's folders.
 */
using BLL.Archive.Repositories;
using Models.Archive;
using Models.Base;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Archive.Repositories
{
    public class UsersArchiveStorageRepository : IUsersArchiveStorageRepository
    {
        private readonly ArchiveEntities _context;

        public UsersArchiveStorageRepository(ArchiveEntities context)
        {
            _context = context;
        }
        public List<UserArchiveStorageModel> GetEmployeesBySection(List<string> sectionCodes, Languages languageId)
        {
            // Both joins are inner joins, so employees without a security user or a matching
            // section are dropped. The language flag picks the Arabic or default name for both
            // employee and section.
            var list = _context.Employees.Where(p => sectionCodes.Contains(p.SectionCode)).AsQueryable()
                .Join(_context.SecurityUser, emp => emp.EmployeeCode, secUser => secUser.EmployeeCode, (emp, secUser) => new { emp, secUser }).
            Join(_context.Sections, h => h.emp.SectionCode, section => section.SectionCode, (h, section) => new UserArchiveStorageModel
            {
                EmployeeCode = h.emp.EmployeeCode,
                EmployeeName = languageId == Languages.Arabic ? h.emp.Arabic_Name : h.emp.Name,
                SectionName = languageId == Languages.Arabic ? section.Arabic_Name : section.Name,
                UserCode = h.secUser.SecurityUserCode,
                MaxStorageSize = h.secUser.MaxStorageSize
            }).ToList();

            return list;
        }

        public void Save(List<UserArchiveStorageModel> entityModels)
        {
            // Entries whose user code has no security-user row are ignored.
            var userCodes = entityModels.Select(p => p.UserCode);
            // This only marks entities as Modified; nothing is written until the caller saves the
            // context.
            var list = _context.SecurityUser.Where(p => userCodes.Contains(p.SecurityUserCode)).ToList();
            foreach (var entity in list)
            {
                // Single throws if the same user code appears twice in entityModels.
                entity.MaxStorageSize = entityModels.Single(p => p.UserCode == entity.SecurityUserCode).MaxStorageSize;
                _context.Entry(entity).State = System.Data.Entity.EntityState.Modified;
            }

        }

        public List<UserArchiveStorageModel> GetUsersArchiveStorageForLog(List<int> usersIdz)
        {
            // Reads the current quotas for the given user codes; codes with no row are left out.
            return _context.SecurityUser.Where(p => usersIdz.Contains(p.SecurityUserCode)).AsQueryable()
                .Select(p => new UserArchiveStorageModel()
                {
                    UserCode = p.SecurityUserCode,
                    MaxStorageSize = p.MaxStorageSize
                }).ToList();
        }

        public decimal GetFileSizeForEachUser(int UserCode)
        {
            decimal UsedSize = new decimal();

            // Sizes are loaded and summed in memory. A user with no files gets 0.
            var siz = _context.Arc_File.Where(p => p.Arc_Folder.UserCode == UserCode).Select(p => p.FileSize).ToList();
            foreach (var fileSize in siz)
            {
                UsedSize += fileSize;
            }

            return UsedSize;
        }
    }
}
