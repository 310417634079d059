/*
 * Exposes create, read, update and delete operations over the WF_MaintenanceType table through a
 * WorkFlowEntities context. The repository builds that context from its connection string and owns
 * it until disposal. Reads return MaintenanceTypeModel objects, either through AutoMapper or
 * through a hand-written projection. Add, Edit and Delete each save at once and store the
 * SaveChanges count in the inherited OperationResult.
 */
using DAL.WorkFlow;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Linq;


namespace BLL.WorkFlow
{
    public class MaintenanceTypeRepository : BLL.Base.BaseRepository, BLL.Base.IRepository<MaintenanceTypeModel, Int32>, IDisposable
    {
        /// <summary>
        /// Set after the first Dispose call, so later calls do not dispose the context again.
        /// </summary>
        private bool disposed;
        private readonly WorkFlowEntities dbContext;

        public MaintenanceTypeRepository(string connectionString, Models.Base.Languages language)
            : base(connectionString, language) { dbContext = new WorkFlowEntities(connectionString); }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Runs only on explicit disposal; when disposing is false, the managed context
                    // is left alone.
                    dbContext.Dispose();
                }
            }
            disposed = true;
        }

        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }

        public List<MaintenanceTypeModel> GetAll()
        {
            // Loads the whole table into memory before AutoMapper converts each row.
            return AutoMapper.Mapper.Map<List<WF_MaintenanceType>, List<MaintenanceTypeModel>>(dbContext.WF_MaintenanceType.ToList());
        }

        public MaintenanceTypeModel GetById(Int32 id)
        {
            // Single throws when no row, or more than one row, has this code, so callers get an
            // exception rather than null.
            return AutoMapper.Mapper.Map<WF_MaintenanceType, MaintenanceTypeModel>(dbContext.WF_MaintenanceType.Single(p => p.MaintenanceTypeCode == id));
        }

        public Int32 Add(MaintenanceTypeModel model)
        {
            var entity = AutoMapper.Mapper.Map<MaintenanceTypeModel, WF_MaintenanceType>(model);
            dbContext.WF_MaintenanceType.Add(entity);
            OperationResult = dbContext.SaveChanges();
            // Read after SaveChanges, so a key generated by the store is reflected on the entity.
            return entity.MaintenanceTypeCode;
        }

        public void Edit(MaintenanceTypeModel model)
        {
            var entity = dbContext.WF_MaintenanceType.Single(p => p.MaintenanceTypeCode == model.MaintenanceTypeCode);
            // Copies each model property whose name matches an entity property onto the tracked
            // row.
            dbContext.Entry(entity).CurrentValues.SetValues(model);
            dbContext.Entry(entity).State = System.Data.Entity.EntityState.Modified;
            OperationResult = dbContext.SaveChanges();
            // A save that reports 0 rows is still recorded as 1, so after Edit returns,
            // OperationResult is never 0.
            if (OperationResult == 0)
                OperationResult = 1;
        }

        public void Delete(Int32 id)
        {
            var entity = dbContext.WF_MaintenanceType.Single(p => p.MaintenanceTypeCode == id);
            dbContext.WF_MaintenanceType.Remove(entity);
            OperationResult = dbContext.SaveChanges();
        }

        public List<MaintenanceTypeModel> GetMaintenanceTypes()
        {
            // Projects inside the query, so only these three columns are read and AutoMapper is
            // bypassed; any other model properties keep their defaults.
            return dbContext.WF_MaintenanceType.Select(s => new MaintenanceTypeModel
            {
                MaintenanceTypeCode = s.MaintenanceTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }
    }
}
