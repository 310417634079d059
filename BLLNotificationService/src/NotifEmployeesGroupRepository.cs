/*
 * Reads and maintains employee notification groups and their member rows, and lists the employees
 * that may be offered when a group is edited. Entities are mapped to and from models with
 * AutoMapper. Add, Edit and Delete record the SaveChanges result in the inherited OperationResult.
 * GetNotifEmployeesGroupDetails marks the current members as selected and leaves out employees
 * already in another group. The lookup list from GetEmployeesTypes supplies the employeeType codes
 * that this filter reads.
 */
using AutoMapper;
using BLL.Base;
using DAL.NotificationService;
using Models.Base;
using Models.NotificationService;
using Models.NotificationService.Resources;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace BLL.NotificationService
{
    public class NotifEmployeesGroupRepository : BaseRepository
    {
        #region Fields

        private bool disposed;
        private readonly NotificationEntities dbContext;
        #endregion

        #region Construction & Destruction

        public NotifEmployeesGroupRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            dbContext = new NotificationEntities(connectionString);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    dbContext.Dispose();
                }
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region CLR Methods

        /// <summary>
        /// An empty idz list matches no group and returns an empty list.
        /// </summary>
        public List<NotifEmployeesGroupModel> GetByIdz(List<int> idz)
        {
            return Mapper.Map<List<NotifEmployeesGroup>, List<NotifEmployeesGroupModel>>
                  (dbContext.NotifEmployeesGroups.Where(p => idz.Contains(p.NotifEmployeesGroupId)).ToList());
        }

        public List<NotifEmployeesGroupModel> GetAll()
        {
            return Mapper.Map<List<NotifEmployeesGroup>, List<NotifEmployeesGroupModel>>(dbContext.NotifEmployeesGroups.ToList());
        }

        /// <summary>
        /// Single throws when no group, or more than one group, has this id.
        /// </summary>
        public NotifEmployeesGroupModel GetById(int id)
        {
            return Mapper.Map<NotifEmployeesGroup, NotifEmployeesGroupModel>
                  (dbContext.NotifEmployeesGroups.Single(p => p.NotifEmployeesGroupId == id));
        }

        public int Add(NotifEmployeesGroupModel model)
        {
            NotifEmployeesGroup entity = Mapper.Map<NotifEmployeesGroupModel, NotifEmployeesGroup>(model);
            dbContext.NotifEmployeesGroups.Add(entity);
            OperationResult = dbContext.SaveChanges();
            // Read after SaveChanges, so any key set by the save is returned.
            return entity.NotifEmployeesGroupId;
        }

        public void Edit(NotifEmployeesGroupModel model)
        {
            // The details are loaded with the group so the old member rows can be removed before
            // the new ones are added.
            var pm = dbContext.NotifEmployeesGroups.Include(x=>x.NotifEmployeesGroupDetails).Single(p => p.NotifEmployeesGroupId == model.NotifEmployeesGroupId);

            // SetValues copies the model's matching scalar properties onto the tracked entity;
            // collections are not copied.
            dbContext.Entry(pm).CurrentValues.SetValues(model);
            // All existing member rows are removed and then rebuilt from the model, so the saved
            // membership is exactly the model's list.
            dbContext.NotifEmployeesGroupDetails.RemoveRange(pm.NotifEmployeesGroupDetails.Where(p => p.NotifEmployeeGroupId == model.NotifEmployeesGroupId));

            foreach (var detmodel in model.NotifEmployeesGroupDetails)
            {
                var det = Mapper.Map<NotifEmployeesGroupDetailsModel, NotifEmployeesGroupDetail>(detmodel);
                pm.NotifEmployeesGroupDetails.Add(det);
            }

            dbContext.ChangeTracker.DetectChanges();
            OperationResult = dbContext.SaveChanges();
            // A save that writes no rows is still reported as 1 in OperationResult.
            if(OperationResult == 0){
                OperationResult = 1;
            }
        }

        public void Delete(int id)
        {
            NotifEmployeesGroup entity = dbContext.NotifEmployeesGroups.Include(p=>p.NotifEmployeesGroupDetails).Single(p => p.NotifEmployeesGroupId == id);
            // Member rows are removed along with the group, and both go in one SaveChanges.
            dbContext.NotifEmployeesGroupDetails.RemoveRange(entity.NotifEmployeesGroupDetails);
            dbContext.NotifEmployeesGroups.Remove(entity);
            OperationResult = dbContext.SaveChanges();
        }

		public List<NotifEmployeesGroupDetailsModel> GetNotifEmployeesGroupDetails(int NotifEmployeesGroupId, List<string> sectionCode,byte employeeType, List<int> userEmployees)
        {
            
            // Members of this group, used only to set IsSelected.
            var lstGroupEmployeesId = dbContext.NotifEmployeesGroupDetails.Where(p => p.NotifEmployeeGroupId == NotifEmployeesGroupId).Select(p => p.EmployeeCode).ToList();
            // Employees in any other group are left out below, so one employee is never offered to
            // two groups here.
            var lstGroupOldEmployeesId = dbContext.NotifEmployeesGroupDetails.Where(p => p.NotifEmployeeGroupId != NotifEmployeesGroupId).Select(p => p.EmployeeCode).ToList();
            if (sectionCode == null)
            {
                sectionCode = new List<string>();
            }
            List<byte> employeesTypes = new List<byte>();
            // Only 0 and 1 add a type filter. Any other value, such as 2 from GetEmployeesTypes,
            // leaves employeesTypes empty, which matches every type.
            if (employeeType == 1)
            {
                employeesTypes.Add((byte)1);
            }
            else if (employeeType == 0)
            {
                employeesTypes.Add((byte)0);
            }

            // A null sectionCode was replaced by an empty list, which matches every section. Only
            // employees in userEmployees whose Active value is 1 or 3 are returned.
            return dbContext.Employees.Where(p =>!(lstGroupOldEmployeesId.Contains(p.EmployeeCode)))
                                      .Where(p => userEmployees.Contains(p.EmployeeCode))
                                      .Where(p=> sectionCode.Count == 0 || sectionCode.Contains(p.SectionCode))
                                      .Where(p => p.Active == 1 || p.Active == 3)
                                      .Where(p => employeesTypes.Count == 0 || employeesTypes.Contains(p.EmployeeType.Value))
                                      .Select(p => new NotifEmployeesGroupDetailsModel()
            {
                EmployeeCode = p.EmployeeCode,
                                          EmployeeName = (int)LanguageId == 1? p.Arabic_Name:p.Name,
                EMail = p.EMail,
                IsSelected = lstGroupEmployeesId.Contains(p.EmployeeCode),
            }).ToList();
        }

        /// <summary>
        /// Returns the codes from empCodes that are members of the given group, so the result is
        /// the overlap of the two lists.
        /// </summary>
        public List<int> GetEmailGroupEmployees(int NotifEmployeesGroupId, List<int> empCodes)
        {
            return dbContext.NotifEmployeesGroupDetails
                                        .Where(p => p.NotifEmployeeGroupId == NotifEmployeesGroupId)
                                        .Where(p => empCodes.Contains(p.EmployeeCode))
                                        .Select(p => p.EmployeeCode).ToList(); ;
        }
    
        public List<string> GetEmailGroupSections(int NotifEmployeesGroupId)
        {
            List<int> empCodes = dbContext.NotifEmployeesGroupDetails
                                        .Where(p => p.NotifEmployeeGroupId == NotifEmployeesGroupId)
                                        .Select(p => p.EmployeeCode).ToList(); ;
         // Two queries are run: first the member codes, then the distinct section codes of those
         // employees.
         return   dbContext.Employees.Where(x=> empCodes.Contains(x.EmployeeCode)).Select(p=>p.SectionCode).Distinct().ToList();
        }
        #endregion
        /// <summary>
        /// Codes 0 and 1 match the type filter in GetNotifEmployeesGroupDetails. Code 2 applies no
        /// type filter there.
        /// </summary>
        public static List<Models.Base.LookupModel> GetEmployeesTypes()
        {
            return new List<LookupModel>
            {
                new LookupModel{LookupCode = 0,LookupName = Models.NotificationService.Resources.EmailEmployeesGroupRes.PermanentLabel},
                new LookupModel{LookupCode = 1,LookupName = Models.NotificationService.Resources.EmailEmployeesGroupRes.CasualLabel},
                new LookupModel{LookupCode = 2,LookupName = Models.NotificationService.Resources.EmailEmployeesGroupRes.AllEmployeeLabel}};
        }
    }
}
