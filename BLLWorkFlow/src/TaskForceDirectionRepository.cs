/*
 * Maintains task force direction records as a repository over WF_TaskForceDirection. AutoMapper
 * converts between entities and TaskForceDirectionModel for the IRepository methods, while
 * GetTaskForceDirection builds a lighter list straight from the query. The Entity Framework
 * context is created in the constructor and disposed with the instance, and every write leaves its
 * SaveChanges count in the inherited OperationResult.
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
  public class TaskForceDirectionRepository: BaseRepository, IRepository<TaskForceDirectionModel, int>
    {
        #region Fields
        private bool _disposed;
        private readonly WorkFlowEntities _dbContext;
        #endregion
        #region Constructors
        public TaskForceDirectionRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }
        #endregion
        #region Dispose
        protected virtual void Dispose(bool disposing)
        {
            // Guarded so that a second Dispose does not dispose the context again.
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

        public List<TaskForceDirectionModel> GetAll()
        {
            return Mapper.Map<List<WF_TaskForceDirection>, List<TaskForceDirectionModel>>(_dbContext.WF_TaskForceDirection.ToList());
          
        }

        public TaskForceDirectionModel GetById(int id)
        {
            // Single throws for a missing or repeated code rather than returning null.
            return Mapper.Map<WF_TaskForceDirection, TaskForceDirectionModel>(_dbContext.WF_TaskForceDirection.Single(p => p.TaskForceDirectionCode == id));
        }
        public int Add(TaskForceDirectionModel model)
        {
             WF_TaskForceDirection TaskForceDirectionDAL = Mapper.Map<TaskForceDirectionModel, WF_TaskForceDirection>(model);

            _dbContext.WF_TaskForceDirection.Add(TaskForceDirectionDAL);
            OperationResult = _dbContext.SaveChanges();
         
            // The key is read after SaveChanges, once any database-generated value has been copied
            // into the entity.
            return TaskForceDirectionDAL.TaskForceDirectionCode;
        
        }
        public void Edit(TaskForceDirectionModel model)
        {

            var TaskForceDirection = _dbContext.WF_TaskForceDirection.Single(p => p.TaskForceDirectionCode == model.TaskForceDirectionCode);

            // Property values pass from the model by matching name; setting the entry to Modified
            // next makes every column part of the update.
            _dbContext.Entry(TaskForceDirection).CurrentValues.SetValues(model);

            _dbContext.Entry(TaskForceDirection).State = System.Data.Entity.EntityState.Modified;
            OperationResult = _dbContext.SaveChanges();
            // Nothing written still counts as success: 0 becomes 1.
            if (OperationResult == 0)
            {
                OperationResult = 1;

            }
        
}
        public  void Delete(int id)
        {
            // An unknown id throws here, before any row is removed.
            var _wF_TaskForceDirection = _dbContext.WF_TaskForceDirection.Single(p => p.TaskForceDirectionCode == id);
            _dbContext.WF_TaskForceDirection.Remove(_wF_TaskForceDirection);


            OperationResult = _dbContext.SaveChanges();

        }
        public List<TaskForceDirectionModel> GetTaskForceDirection()
        {
          // Selects only the code, Name and Arabic_Name in SQL, without AutoMapper.
          return  _dbContext.WF_TaskForceDirection.Select(s => new TaskForceDirectionModel
          {
                TaskForceDirectionCode = s.TaskForceDirectionCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
          })
                    .ToList();
        }
    }
    }
