/*
 * Loads, searches, creates, updates and deletes finger-area regions, each stored with its list of
 * boundary points, mapping between database entities and models with AutoMapper. Each instance
 * owns one WorkFlowEntities context opened in the constructor and released by Dispose, so all
 * calls on an instance share its change tracking. Write methods report through OperationResult: -1
 * when a rule blocks the call, otherwise the count returned by SaveChanges, with Edit raising 0 to
 * 1. Edit replaces a region's points as a whole set, and Delete removes them together with the
 * region.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using Models.Base;

namespace BLL.WorkFlow
{
    public class FingerAreaRegionRepository : BaseRepository, IRepository<FingerAreaRegionModel, int>
    {
        #region Constructor

        /// <summary>
        /// Set after the first Dispose call so the context is not disposed a second time.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Every query and save in this class goes through this one context, so entities loaded by
        /// one call stay tracked for the next.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        public FingerAreaRegionRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// disposing is true when called from Dispose(); only then is the managed context released.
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
        /// Returns regions with their points loaded. Advanced search ANDs a case-insensitive exact
        /// match on each non-empty name field; quick search keeps regions where either name
        /// contains the text; a quick search with empty text applies no filter and returns every
        /// region.
        /// </summary>
        public List<FingerAreaRegionModel> GetAll(FingerAreaProjectsSerchModel searchModel)
        {
            IQueryable<FingerAreaRegion> fingerAreaProjects = _dbContext.FingerAreaRegions.Include(x => x.FingerAreaRegionPoints).AsQueryable();

            if (!searchModel.IsQuickSearch)
            {
                // Advanced Search
                fingerAreaProjects = fingerAreaProjects.WhereIf(!string.IsNullOrEmpty(searchModel.SrchArabicName),
                    x => x.Arabic_Name.ToLower() == searchModel.SrchArabicName.ToLower())
                    .WhereIf(!string.IsNullOrEmpty(searchModel.SrchName),
                           x => x.Name.ToLower() == searchModel.SrchName.ToLower());

            }
            else if (searchModel.IsQuickSearch && !string.IsNullOrEmpty(searchModel.SrchQuickSearch))
            {
                fingerAreaProjects = ApplayQuickSearch(searchModel, fingerAreaProjects);
            }
            // The built query runs once, here, when ToList executes it against the database.
            return Mapper.Map<List<FingerAreaRegion>, List<FingerAreaRegionModel>>(fingerAreaProjects.ToList());
        }

        /// <summary>
        /// Keeps regions whose Arabic_Name or Name contains the text; for example, "Nor" matches a
        /// Name of "North".
        /// </summary>
        private IQueryable<FingerAreaRegion> ApplayQuickSearch(FingerAreaProjectsSerchModel search, IQueryable<FingerAreaRegion> fingerAreaProjects)
        {
            fingerAreaProjects = fingerAreaProjects.Where(p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch));
            return fingerAreaProjects;
        }

        public List<FingerAreaRegionModel> GetAll()
        {
            return Mapper.Map<List<FingerAreaRegion>, List<FingerAreaRegionModel>>(_dbContext.FingerAreaRegions.Include(x => x.FingerAreaRegionPoints).ToList());
        }

        public FingerAreaRegionModel GetById(int id)
        {
            // Single throws InvalidOperationException when no region has this code.
            return Mapper.Map<FingerAreaRegion, FingerAreaRegionModel>(_dbContext.FingerAreaRegions.Include(p => p.FingerAreaRegionPoints).Single(p => p.FingerAreaRegionCode == id));
        }

        /// <summary>
        /// Same lookup as GetById but without the Include, so the points are not loaded eagerly
        /// with the region.
        /// </summary>
        public FingerAreaRegionModel GetFingerAreaProject(int id)
        {
            return Mapper.Map<FingerAreaRegion, FingerAreaRegionModel>(_dbContext.FingerAreaRegions.Single(p => p.FingerAreaRegionCode == id));
        }
        public int Add(FingerAreaRegionModel model)
        {
            // A region needs at least three points to enclose an area; with fewer, or none,
            // nothing is saved, OperationResult becomes -1, and 0 is returned in place of a code.
            if (model.FingerAreaRegionPoints == null || model.FingerAreaRegionPoints.Count < 3)
            {
                OperationResult = -1;
                return 0; 
            }
            var projectDb = Mapper.Map<FingerAreaRegionModel, FingerAreaRegion>(model);
            _dbContext.FingerAreaRegionPoints.AddRange(projectDb.FingerAreaRegionPoints);
            _dbContext.FingerAreaRegions.Add(projectDb);
            OperationResult = _dbContext.SaveChanges();
            // Read after SaveChanges, so it holds the key assigned when the row was inserted.
            return projectDb.FingerAreaRegionCode;
        }

        public void Edit(FingerAreaRegionModel model)
        {
            // Same three-point rule as Add, so an invalid edit leaves the stored region untouched.
            if (model.FingerAreaRegionPoints == null || !model.FingerAreaRegionPoints.Any() || model.FingerAreaRegionPoints.Count < 3)
            {
                OperationResult = -1;
                return;
            }
            // Points are included so that the existing set can be removed below.
            var projectDb = _dbContext.FingerAreaRegions.Include(p => p.FingerAreaRegionPoints).Single(p => p.FingerAreaRegionCode == model.FingerAreaRegionCode);
            // Copied from the stored row so SetValues keeps the original creation audit instead of
            // whatever the caller sent.
            model.CreatedBy = projectDb.CreatedBy;
            model.CreationDate = projectDb.CreationDate;

            // Copies matching scalar properties from the model onto the tracked entity; the point
            // collection is handled separately below.
            _dbContext.Entry(projectDb).CurrentValues.SetValues(model);

            // All old points are deleted and replaced by the incoming ones rather than matched one
            // by one.
            _dbContext.FingerAreaRegionPoints.RemoveRange(projectDb.FingerAreaRegionPoints);

            var points = Mapper.Map<IEnumerable<FingerAreaRegionPointModel>, IEnumerable<FingerAreaRegionPoint>>(model.FingerAreaRegionPoints);

            points.ToList().ForEach(p =>
            {
                // Ties each new point to this region; a null code becomes 0.
                p.FingerAreaRegionCode = model.FingerAreaRegionCode ?? default(int);
            });
            _dbContext.FingerAreaRegionPoints.AddRange(points);
            _dbContext.ChangeTracker.DetectChanges();
            OperationResult = _dbContext.SaveChanges();

            // SaveChanges returns 0 when nothing changed; that is still reported as success (1),
            // so -1 remains the only failure value.
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }

        public void Delete(int id)
        {
            // A region still referenced by any finger area is not deleted: OperationResult becomes
            // -1 and nothing changes.
            if (_dbContext.FingerAreas.Any(p => p.FingerAreaRegionCode == id))
            {
                OperationResult = -1;
                return;
            }
            var projectDb = _dbContext.FingerAreaRegions.Include(p => p.FingerAreaRegionPoints).Single(p => p.FingerAreaRegionCode == id);
            // Points are removed along with the region in the same SaveChanges, so no point rows
            // are left pointing at a deleted region.
            _dbContext.FingerAreaRegionPoints.RemoveRange(projectDb.FingerAreaRegionPoints);
            _dbContext.FingerAreaRegions.Remove(projectDb);
            OperationResult = _dbContext.SaveChanges();
        }
    }
}
