/*
 * Moves tag rows between the Arc_Tages set of ArchiveEntities and TageModel-based models through
 * AutoMapper, for lookup, paging, duplicate-name checks and changes. All methods share one
 * injected context. Add, Edit and Remove only stage their changes, which persist when SaveChanges
 * is called on that context, whereas AddRange saves on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BLL.Archive;
using BLL.Archive.Repositories;
using Models.Archive;
using Models.Base;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOArchitectureBase.Paging;
using DAL.Archive;

namespace DAL.Archive.Repositories
{
    public class TageRepository : ITageRepository
    {
        private readonly ArchiveEntities _context;

        public TageRepository(ArchiveEntities context)
        {
            _context = context;
        }

        /// <summary>
        /// Find checks entities the context already tracks before it queries the database.
        /// </summary>
        public TageModel GetById(int id,
            Languages languageId)
        {
            return Mapper.Map<Arc_Tages, TageModel>(_context.Arc_Tages.Find(id));
        }

        public IEnumerable<TageModel> GetAll(Languages languageId)
        {
            return
                Mapper.Map<List<Arc_Tages>, List<TageModel>>(_context.Arc_Tages.ToList());
        }

        public void Add(TageModel entityModel)
        {
            Arc_Tages entityContext = Mapper.Map<TageModel, Arc_Tages>(entityModel);
            _context.Arc_Tages.Add(entityContext);
        }
        /// <summary>
        /// Saving after each add lets the TageCode read back be the stored key, giving ids in input
        /// order; each save also commits any other pending changes on the shared context.
        /// </summary>
        public List<int> AddRange(IEnumerable<TageModel> entities)
        {
            IEnumerable<Arc_Tages> entitiesContext = Mapper.Map<IEnumerable<TageModel>, IEnumerable<Arc_Tages>>(entities);
            List<int> ids = new List<int>();
            foreach (var tag in entitiesContext)
            {
                var entity = _context.Arc_Tages.Add(tag);
                _context.SaveChanges();
                ids.Add(entity.TageCode);
            }
            return ids;
        }
        public void Edit(TageModel entityModel)
        {
            var entityDbContext = _context.Arc_Tages.Find(entityModel.TageCode);
            // SetValues copies the model's values onto the tracked entity by matching property
            // names and marks the changed ones as modified, without saving.
            _context.Entry(entityDbContext).CurrentValues.SetValues(entityModel);
        }

        public void Remove(int id)
        {
            // Single throws when no tag has this code, so removing a missing id fails rather than
            // doing nothing.
            var entity = _context.Arc_Tages.Single(p => p.TageCode == id);
            _context.Arc_Tages.Remove(entity);
        }
        public void RemoveRange(IEnumerable<TageModel> entities)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Calls made through the IArchiveRepository interface reach this explicit void overload
        /// and throw; the id-returning AddRange runs only when called through the class type.
        /// </summary>
        void IArchiveRepository<TageModel, int>.AddRange(IEnumerable<TageModel> entitiesModels)
        {
            throw new NotSupportedException();
        }

        public bool ValidateNameIsExist(TageModel model)
        {
            // Lowercasing both sides makes the match case-insensitive. When TageCode has a value,
            // that row is skipped, so saving tag 5 under its own name does not count as a
            // duplicate.
            return _context.Arc_Tages.WhereIf(model.TageCode.HasValue,
                p => p.TageCode != model.TageCode)
                .Any(p => p.Name.ToLower() == model.Name.ToLower());
        }

        public List<string> GetAllTagsName()
        {
            return _context.Arc_Tages.Select(p => p.Name.ToLower()).ToList();
        }

        public PagingResult<ArcTageGridModel> GetTage(Languages languageId, QuickSearchModel search)
        {
            // The text filter applies only when quick search is on and the text is not empty,
            // keeping tags whose Name or Description contains it; otherwise every tag is paged.
            return Mapper.Map<PagingResult<Arc_Tages>, PagingResult<ArcTageGridModel>>(_context.Arc_Tages
                .WhereIf(search.IsQuickSearch && 
                !string.IsNullOrEmpty(search.SrchQuickSearch)
                ,p => p.Name.Contains(search.SrchQuickSearch) || p.Description.Contains(search.SrchQuickSearch))
                .AsQueryable()
                .ToPagingResult(search.PagingRequest, 0))
            ;
        }
    }
}
