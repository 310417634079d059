/*
 * Provides create, read, update and delete access to WF_Direction rows, converting between the
 * entity and DirectionModel with AutoMapper. Each instance owns one WorkFlowEntities context built
 * from the connection string, and every method queries or saves through it, so the repository must
 * be disposed after use. Write methods store the SaveChanges count in the inherited
 * OperationResult.
 */
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.WorkFlow
{
    public class DirectionRepository : BaseRepository, IRepository<DirectionModel, int>
    {
        #region Fields
        private bool _disposed;
        /// <summary>
        /// Created in the constructor and released only through Dispose(true).
        /// </summary>
        private readonly WorkFlowEntities _dbContext;


        #endregion

        #region Constructor
        public DirectionRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);

        }

        #endregion

        #region Methods

        #region Dispose
        /// <summary>
        /// Disposes the specified disposing.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(bool disposing)
        {
            // This guard means repeated Dispose calls release the context only once.
            if (!_disposed)
            {
                if (disposing)
                {
                    _dbContext.Dispose();
                }
            }
            _disposed = true;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        public List<DirectionModel> GetAll()
        {
            // Loads the whole table into memory, then maps the list.
            return Mapper.Map<List<WF_Direction>, List<DirectionModel>>(_dbContext.WF_Direction.ToList());
        }

        public DirectionModel GetById(int id)
        {
            // Single throws when no row, or more than one row, has this code.
            return Mapper.Map<WF_Direction, DirectionModel>(_dbContext.WF_Direction.Single(p => p.DirectionCode == id));
        }

        public int Add(DirectionModel model)
        {
            var _direction = Mapper.Map<DirectionModel, WF_Direction>(model);

            _dbContext.WF_Direction.Add(_direction);
            OperationResult = _dbContext.SaveChanges();

            // Read after SaveChanges, so any key the store assigns on insert is returned.
            return _direction.DirectionCode;
        }

        public void Edit(DirectionModel model)
        {
            var _direction = _dbContext.WF_Direction.Single(p => p.DirectionCode == model.DirectionCode);

            // SetValues copies the model's properties onto the tracked entity, matching them by
            // name.
            _dbContext.Entry(_direction).CurrentValues.SetValues(model);
            _dbContext.Entry(_direction).State = System.Data.Entity.EntityState.Modified;
            OperationResult = _dbContext.SaveChanges();
            // A zero count is reported as 1, so an edit that changes nothing still reads as
            // success.
            if (OperationResult == 0) OperationResult = 1;
        }

        public void Delete(int id)
        {
            // Single throws here when the code is missing, before anything is removed.
            var _direction = _dbContext.WF_Direction.Single(p => p.DirectionCode == id);
            _dbContext.WF_Direction.Remove(_direction);
            OperationResult = _dbContext.SaveChanges();
        }

        public List<DirectionModel> GetDirections()
        {


            // Selects only three columns in the query, so the other DirectionModel properties keep
            // their default values.
            var _direction = (from s in _dbContext.WF_Direction
                                select new DirectionModel
                                {
                                    DirectionCode = s.DirectionCode,
                                    Name = s.Name,
                                    Arabic_Name = s.Arabic_Name
                                }).ToList();

            return _direction;



        }
        #endregion



    }
}
