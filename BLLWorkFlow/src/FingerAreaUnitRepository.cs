/*
 * Reads and writes finger-area units, each linked to a finger-area project through its project
 * code, mapping between database entities and models with AutoMapper. Each instance owns one
 * WorkFlowEntities context, created in the constructor and released by Dispose. Write methods
 * store the SaveChanges count in OperationResult, and Edit raises an unchanged save from 0 to 1.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.WorkFlow;
using Models.Base;
using System;
using DALTATOArchitectureBase.ExtensionMethods;

namespace BLL.WorkFlow
{
    public class FingerAreaUnitRepository : BaseRepository, IRepository<FingerAreaUnitModel, int>
    {
        #region Constructor

        private bool _disposed;
        /// <summary>
        /// Shared by every call on this instance, so entities loaded earlier stay tracked.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        public FingerAreaUnitRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// disposing is true only when called from Dispose(); the flag stops a second disposal.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                    _dbContext.Dispose();
            }

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion Constructor

        /// <summary>
        /// Returns only the units of the given project, with that project loaded; an unknown code
        /// gives an empty list.
        /// </summary>
        public List<FingerAreaUnitModel> GetAllByProjectCode(int fingerAreaProjectCode)
        {
            return Mapper.Map<List<FingerAreaUnit>, List<FingerAreaUnitModel>>(_dbContext.FingerAreaUnits
                .Include(x => x.FingerAreaProject).Where(p => p.FingerAreaProjectCode == fingerAreaProjectCode).ToList());
        }

        public FingerAreaUnitModel GetById(int id)
        {
            // Single throws when no unit has this id; the project is not loaded, unlike in
            // GetUnitIncludeProject.
            return Mapper.Map<FingerAreaUnit, FingerAreaUnitModel>(_dbContext.FingerAreaUnits.Single(p => p.FingerAreaUnitCode == id));
        }

        public FingerAreaUnitModel GetUnitIncludeProject(int id)
        {
            return Mapper.Map<FingerAreaUnit, FingerAreaUnitModel>(_dbContext.FingerAreaUnits.Include(p => p.FingerAreaProject).Single(p => p.FingerAreaUnitCode == id));
        }

        public int Add(FingerAreaUnitModel model)
        {
            var projectDb = Mapper.Map<FingerAreaUnitModel, FingerAreaUnit>(model);
            _dbContext.FingerAreaUnits.Add(projectDb);
            OperationResult = _dbContext.SaveChanges();
            // Holds the key generated on insert, since it is read after SaveChanges.
            return projectDb.FingerAreaUnitCode;
        }

        public void Edit(FingerAreaUnitModel model)
        {
            var projectDb = _dbContext.FingerAreaUnits.Single(p => p.FingerAreaUnitCode == model.FingerAreaUnitCode);
            // Keeps the stored creation audit so that SetValues cannot replace it with the
            // caller's values.
            model.CreatedBy = projectDb.CreatedBy;
            model.CreationDate = projectDb.CreationDate;

            _dbContext.Entry(projectDb).CurrentValues.SetValues(model);
            _dbContext.ChangeTracker.DetectChanges();
            OperationResult = _dbContext.SaveChanges();

            // An edit that changes nothing saves 0 rows; it is still reported as 1 (success).
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }

        public void Delete(int id)
        {
            // Throws when the id does not exist; otherwise the unit is removed directly, with no
            // check for rows that reference it.
            var projectDb = _dbContext.FingerAreaUnits.Single(p => p.FingerAreaUnitCode == id);
            _dbContext.FingerAreaUnits.Remove(projectDb);
            OperationResult = _dbContext.SaveChanges();
        }
    }
}
