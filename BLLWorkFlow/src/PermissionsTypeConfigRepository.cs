/*
 * Reads and updates time permission types, a configuration table of flags such as whether a reason
 * is required or whether the type affects appraisal. Lists are filtered to types that are
 * available to the department interface and not closed, with names either chosen by language or
 * returned as both columns. Updates load the tracked entity, map it to a model, overwrite only
 * selected fields, and copy the model back, so other columns keep their stored values. It does not
 * implement IRepository and has no add or delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using DALTATO.Utilities;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;



namespace BLL.WorkFlow
{
   public class PermissionsTypeConfigRepository : BaseRepository
    {
        #region Fields

        private bool _disposed;
        /// <summary>
        /// One context per instance, disposed by Dispose(true); updates rely on its change tracking
        /// of the entities it loaded.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        #endregion

        #region Constructors
        public PermissionsTypeConfigRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }
        #endregion

        #region Dispose
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _dbContext.Dispose();
                }
            }
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        
        public List<TimePermissionsTypeModel> GetAll()
        {
            // Both filters and the projection run in the database; English gets Name and any other
            // LanguageId gets Arabic_Name, placed in PermissionTypeName.
            return _dbContext.TimePermissionsTypes.Where(p => p.DepartmentInterfaceAvailable == true)
                                   .Where(p => p.Closed == false)
                                    .Select(s => new TimePermissionsTypeModel
                                    {
                                        TimePermissionCode = s.TimePermissionCode,
                                        PermissionTypeName = (int)LanguageId == (int)Languages.English ? s.Name : s.Arabic_Name
                                        ,
                                        ReasonRequired = s.ReasonRequired
                                      ,
                                        EffectInAppraisal = s.EffectInAppraisal
                                      ,
                                        HaveOverTime = s.HaveOverTime
                                      
                                    })
                                  .ToList();
        }
        public TimePermissionsTypeModel GetPermissionsTypeDetials(int id)
        {
            // FirstOrDefault yields null when the code does not exist, and that null is passed to
            // the mapper; no exception is thrown here.
            return Mapper.Map<TimePermissionsType, TimePermissionsTypeModel>(_dbContext.TimePermissionsTypes.FirstOrDefault(p => p.TimePermissionCode == id));

        }

        public void SaveTimePermissionsType(List<TimePermissionsTypeModel> permissionsTypeLst)//Save Time permissions in a List>>DAL.WorkFlow.TimePermissionsTypes
        {

            // Each entry must match an existing code or Single throws partway through; entries
            // handled before that stay changed in the tracked context but are not saved by this
            // call.
            foreach (TimePermissionsTypeModel permissionsType in permissionsTypeLst)
            {
                var TimePermission = _dbContext.TimePermissionsTypes.Single(p=> p.TimePermissionCode == permissionsType.TimePermissionCode);
               // Round-tripping the entity through a model means SetValues below writes back the
               // entity's own values for every field except the four overwritten next.
               TimePermissionsTypeModel mappedModel = Mapper.Map<TimePermissionsType, TimePermissionsTypeModel>(TimePermission);
                mappedModel.ReasonRequired= permissionsType.ReasonRequired;
                mappedModel.EffectInAppraisal = permissionsType.EffectInAppraisal;
                mappedModel.HaveOverTime = permissionsType.HaveOverTime;
                mappedModel.HaveDifferentTrack = permissionsType.HaveDifferentTrack;

                // No Modified state is forced here; change tracking decides which columns
                // SaveChanges writes.
                _dbContext.Entry(TimePermission).CurrentValues.SetValues(mappedModel);

            }
            // One SaveChanges covers the whole list. An empty list saves nothing, returns 0, and
            // OperationResult becomes 1.
            OperationResult = _dbContext.SaveChanges();
            if (OperationResult == 0)
            {
                OperationResult = 1;

            }
        }
        public List<TimePermissionsTypeModel> GetTimePermissionsTypeList()
        {
            return _dbContext.TimePermissionsTypes.Where(p => p.DepartmentInterfaceAvailable == true)
                                             .Where(p => p.Closed == false)
                                               .Select(s => new TimePermissionsTypeModel
                                               {
                                                   TimePermissionCode = s.TimePermissionCode,
                                                   Name = s.Name,
                                                   Arabic_Name = s.Arabic_Name
                                               
                                               })
                                             .ToList();
        }
        public TimePermissionsTypeModel GetById(int timePermissionCode)
        {
            // Fills only the seven configuration fields; TimePermissionCode and the names are not
            // set in the result. Returns null when no row has the code.
            return _dbContext.TimePermissionsTypes
                .Where(s => s.TimePermissionCode == timePermissionCode)
                .Select(s => new TimePermissionsTypeModel
                {
                    ReasonRequired = s.ReasonRequired,
                    EffectInAppraisal = s.EffectInAppraisal,
                    HaveOverTime = s.HaveOverTime,
                    ShowInVacationsRequest = s.ShowInVacationsRequest,
                    IncludeWorkingHour = s.IncludeWorkingHour

                    ,
                    HiringFromMonths = s.HiringFromMonths
                ,
                    HaveDifferentTrack = s.HaveDifferentTrack
                })
                .FirstOrDefault();
        }


        public void EditTimePermissionsType(TimePermissionsTypeModel permissionsType)
        {
            var TimePermission = _dbContext.TimePermissionsTypes.Single(p => p.TimePermissionCode == permissionsType.TimePermissionCode);

            // Same round trip as SaveTimePermissionsType, but seven fields come from the caller,
            // including HiringFromMonths and ShowInVacationsRequest.
            TimePermissionsTypeModel mappedModel = Mapper.Map<TimePermissionsType, TimePermissionsTypeModel>(TimePermission);

            mappedModel.ReasonRequired = permissionsType.ReasonRequired;
            mappedModel.EffectInAppraisal = permissionsType.EffectInAppraisal;
            mappedModel.HaveOverTime = permissionsType.HaveOverTime;
            mappedModel.ShowInVacationsRequest = permissionsType.ShowInVacationsRequest;
            mappedModel.IncludeWorkingHour = permissionsType.IncludeWorkingHour;
            mappedModel.HiringFromMonths = permissionsType.HiringFromMonths;
            mappedModel.HaveDifferentTrack = permissionsType.HaveDifferentTrack;

            _dbContext.Entry(TimePermission).CurrentValues.SetValues(mappedModel);

            OperationResult = _dbContext.SaveChanges();
            // Zero written rows, for example when every value matched the stored one, is still
            // reported as 1.
            if (OperationResult == 0)
            {
                OperationResult = 1;

            }
        }
        public List<TimePermissionsTypeModel> GetPermissionsTypesIsShowInVacationsReq()
        {
            // Adds ShowInVacationsRequest to the two filters GetAll uses, limiting the list to
            // types shown in vacation requests.
            return _dbContext.TimePermissionsTypes.Where(p => p.DepartmentInterfaceAvailable == true)
                                            .Where(p => p.Closed == false)
                                            .Where(p => p.ShowInVacationsRequest)
                                              .Select(s => new TimePermissionsTypeModel
                                              {
                                                  TimePermissionCode = s.TimePermissionCode,
                                                  Name = s.Name,
                                                  Arabic_Name = s.Arabic_Name

                                              })
                                            .ToList();
        }
    }
}
