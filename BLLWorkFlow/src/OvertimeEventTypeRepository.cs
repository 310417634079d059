/*
 * Exposes create, read, update and delete operations over the WF_OvertimeEventType table through a
 * WorkFlowEntities context. The repository builds that context from its connection string and owns
 * it until disposal. Reads return OvertimeEventTypeModel objects through AutoMapper or a
 * projection, and a name lookup picks a column based on the inherited LanguageId. Add, Edit and
 * Delete each save at once and record the SaveChanges count in OperationResult.
 */
using DAL.WorkFlow;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Linq;


namespace BLL.WorkFlow
{
    public class OvertimeEventTypeRepository : BLL.Base.BaseRepository, BLL.Base.IRepository<OvertimeEventTypeModel, Int32>, IDisposable
    {
        /// <summary>
        /// Guards against disposing the context twice when Dispose is called repeatedly.
        /// </summary>
        private bool disposed;
        private readonly WorkFlowEntities dbContext;

        public OvertimeEventTypeRepository(string connectionString, Models.Base.Languages language)
            : base(connectionString, language) { dbContext = new WorkFlowEntities(connectionString); }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Runs only when called from the public Dispose, not with disposing false.
                    dbContext.Dispose();
                }
            }
            disposed = true;
        }

        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }

        public List<OvertimeEventTypeModel> GetAll()
        {
            return AutoMapper.Mapper.Map<List<WF_OvertimeEventType>, List<OvertimeEventTypeModel>>(dbContext.WF_OvertimeEventType.ToList());
        }

        public string GetOvertimeEventTypeName(Int32 id)
        {
            // Returns Arabic_Name when LanguageId, cast to int, equals 1, and Name otherwise. For
            // example, with LanguageId 1 and code 5, it returns row 5's Arabic_Name.
            // FirstOrDefault yields null when no row has this code, unlike GetById, which throws.
            return dbContext.WF_OvertimeEventType.Where(p => p.EventTypeCode == id).Select(p => (int)LanguageId == 1 ? p.Arabic_Name : p.Name).FirstOrDefault();
        }

        public OvertimeEventTypeModel GetById(Int32 id)
        {
            // Single throws when the code matches no row or several rows.
            return AutoMapper.Mapper.Map<WF_OvertimeEventType, OvertimeEventTypeModel>(dbContext.WF_OvertimeEventType.Single(p => p.EventTypeCode == id));
        }

        public Int32 Add(OvertimeEventTypeModel model)
        {
            var entity = AutoMapper.Mapper.Map<OvertimeEventTypeModel, WF_OvertimeEventType>(model);
            dbContext.WF_OvertimeEventType.Add(entity);
            OperationResult = dbContext.SaveChanges();
            // Read after SaveChanges, so a key generated by the store appears on the entity.
            return entity.EventTypeCode;
        }

        public void Edit(OvertimeEventTypeModel model)
        {
            var entity = dbContext.WF_OvertimeEventType.Single(p => p.EventTypeCode == model.EventTypeCode);
            // Overwrites the tracked row with model properties whose names match entity
            // properties.
            dbContext.Entry(entity).CurrentValues.SetValues(model);
            dbContext.Entry(entity).State = System.Data.Entity.EntityState.Modified;
            OperationResult = dbContext.SaveChanges();
            // A reported count of 0 is replaced with 1, so a completed Edit never leaves
            // OperationResult at 0.
            if (OperationResult == 0)
                OperationResult = 1;
        }

        public void Delete(Int32 id)
        {
            // Single throws if the code is missing, so nothing is removed or saved.
            var entity = dbContext.WF_OvertimeEventType.Single(p => p.EventTypeCode == id);
            dbContext.WF_OvertimeEventType.Remove(entity);
            OperationResult = dbContext.SaveChanges();
        }

        public List<OvertimeEventTypeModel> GetOvertimeEventTypes()
        {
            // Reads only three columns in the query itself, without AutoMapper.
            return dbContext.WF_OvertimeEventType.Select(s => new OvertimeEventTypeModel
            {
                EventTypeCode = s.EventTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }
    }
}
