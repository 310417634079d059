/*
 * Provides read, add, edit and delete operations for user-type records, mapping UserType entities
 * to and from UserTypeModel with AutoMapper over a WorkFlowEntities context that each instance
 * builds from the connection string and releases in Dispose. Write methods leave their outcome in
 * the inherited OperationResult. GetUserTypes projects three columns inside the query, and
 * GetMaxCode returns the highest existing code.
 */
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace BLL.WorkFlow
{
    public class UserTypeRepository : BaseRepository, IRepository<UserTypeModel, int>
    {
        #region - Define -
       
        #endregion
        #region - Class Constructor -
        /// <summary>
        /// Set by the first Dispose call, so a second call does not dispose the context again.
        /// </summary>
        private bool _disposed;
        private readonly WorkFlowEntities _dbContext;
        public UserTypeRepository(string connectionString, Models.Base.Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }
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

        #region - UserType -
        public List<UserTypeModel> GetAll()
        {
            return Mapper.Map<List<UserType>, List<UserTypeModel>>(_dbContext.UserTypes.ToList());
        }

        public UserTypeModel GetById(int id)
        {
            // Single throws when no row, or more than one row, has this code, instead of returning
            // null.
            return Mapper.Map<UserType, UserTypeModel>(_dbContext.UserTypes.Single(p => p.UserTypeCode == id));
        }

        public int Add(UserTypeModel model)
        {
            UserType data = Mapper.Map<UserTypeModel, UserType>(model);
            _dbContext.UserTypes.Add(data);
            OperationResult = _dbContext.SaveChanges();
            // Read after SaveChanges, when EF has copied any store-generated key back into the
            // entity.
            return data.UserTypeCode;
        }

        public void Edit(UserTypeModel model)
        {
            UserType data = _dbContext.UserTypes.Single(p => p.UserTypeCode == model.UserTypeCode);
            _dbContext.Entry(data).CurrentValues.SetValues(model);
            // Marking the entry Modified makes EF update every mapped column, not only those
            // SetValues changed, so the row is written even when the values match.
            _dbContext.Entry(data).State = EntityState.Modified;
            OperationResult = _dbContext.SaveChanges();

            // Any zero count is still reported as success with 1.
            if (OperationResult == 0)
                OperationResult = 1;
        }

        public void Delete(int id)
        {
            // Single throws if no user type has this code, before anything is removed.
            UserType data = _dbContext.UserTypes.Single(p => p.UserTypeCode == id);
            _dbContext.UserTypes.Remove(data);
            OperationResult = _dbContext.SaveChanges();
        }
        #endregion

        public List<UserTypeModel> GetUserTypes()
        {
            return
            _dbContext.UserTypes.Select(s => new UserTypeModel()
            {
                UserTypeCode = s.UserTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public int GetMaxCode()
        {
         // Max runs in the database; with no rows it yields null, and assigning that to int
         // throws.
         return   _dbContext.UserTypes.Select(p => p.UserTypeCode).Max();
            
        }
    }
}
