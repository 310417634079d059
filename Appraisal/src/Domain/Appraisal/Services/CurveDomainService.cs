/*
 * Maintains curves and their level rows, which live in a separate repository keyed by CurveCode.
 * Add inserts the curve as given. Edit replaces all of the curve's levels, and Remove clears the
 * levels before deleting the curve itself.
 */
using Domain.Appraisal.DomainModels;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;

namespace Domain.Appraisal.Services
{
    public class CurveDomainService : ICurveDomainService, IDomainService
    {
        private readonly IRepository<Curve> _repository;
        private readonly IRepository<Curvedlevel> _repositoryCurvedlevel;

        public CurveDomainService(IRepository<Curve> repository, IRepository<Curvedlevel> repositoryCurvedlevel)
        {
            _repository = repository;
            _repositoryCurvedlevel = repositoryCurvedlevel;
        }


        public void Add(Curve entity)
        {
            _repository.Insert(entity);
        }


        /// <summary>
        /// Levels are swapped wholesale. Stored rows with this CurveCode are deleted, then
        /// entity.Curvedlevels is inserted, so edited, new and dropped levels all end up matching
        /// the entity.
        /// </summary>
        public void Edit(Curve entity)
        {
            _repository.Update(entity);
            _repositoryCurvedlevel.Delete(p => p.CurveCode == entity.CurveCode);
            _repositoryCurvedlevel.Insert(entity.Curvedlevels);

        }


        public void Remove(int id)
        {
            // Levels are deleted first so that no level row stays keyed to a curve code that has
            // already been removed.
            _repositoryCurvedlevel.Delete(p => p.CurveCode == id);
            _repository.Delete(id);
        }


    }
}
