/*
 * Stores and reads project contract rows through a per-instance Entity Framework context, mapping
 * ProjectContract entities to ProjectsContractModel with AutoMapper. Writes save at once and put
 * the SaveChanges count in the inherited OperationResult. GetAllByContractId lists the rows for
 * one contract using a different model type from Models.Common.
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
using Models.Common;
namespace BLL.WorkFlow
{
    public class ProjectContractRepository  : BaseRepository, IRepository<ProjectsContractModel, int>
    {
        #region Fields
        private bool _disposed;
        private readonly WorkFlowEntities _dbContext;
        #endregion
        #region Constructors
        public ProjectContractRepository(string connectionString, Languages language)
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
        public List<ProjectsContractModel> GetAll()
        {
            return Mapper.Map<List<ProjectContract>,List<ProjectsContractModel>>(_dbContext.ProjectContracts.ToList());
        }

        public ProjectsContractModel GetById(int id)
        {
            // Throws through Single when the code is unknown or duplicated.
            return Mapper.Map<ProjectContract, ProjectsContractModel>(_dbContext.ProjectContracts.Single(p => p.ProjectContractCode == id));
        }

        public List<Models.Common.ProjectContractModel> GetAllByContractId(int id)
        {
            // The filter runs in the database; a contract with no rows gives an empty list.
            return Mapper.Map<List<ProjectContract>, List<Models.Common.ProjectContractModel>>(_dbContext.ProjectContracts.Where(p => p.ContractCode == id).ToList());
        }

        public int Add(ProjectsContractModel model)
        {
             ProjectContract projectContractDAL = Mapper.Map<ProjectsContractModel, ProjectContract>(model);

            _dbContext.ProjectContracts.Add(projectContractDAL);
            OperationResult = _dbContext.SaveChanges();
         
            // Taken after the save, so a database-generated ProjectContractCode is present.
            return projectContractDAL.ProjectContractCode;
        
        }

        public void Edit(ProjectsContractModel model)
        {

            var ProjectContract = _dbContext.ProjectContracts.Single(p => p.ProjectContractCode == model.ProjectContractCode);

            // Copies same-named model values onto the loaded row; the Modified state set next
            // forces all columns into the UPDATE.
            _dbContext.Entry(ProjectContract).CurrentValues.SetValues(model);

            _dbContext.Entry(ProjectContract).State = System.Data.Entity.EntityState.Modified;
            OperationResult = _dbContext.SaveChanges();
            // A zero count is turned into 1, so the edit reads as successful.
            if (OperationResult == 0)
            {
                OperationResult = 1;

            }
        
}

        public void Delete(int id)
        {
            // Single throws before Remove when no row matches, so nothing is deleted or saved for
            // an unknown code.
            var _projectContract = _dbContext.ProjectContracts.Single(p => p.ProjectContractCode == id);
            _dbContext.ProjectContracts.Remove(_projectContract);


            OperationResult = _dbContext.SaveChanges();

        }
    }
}
