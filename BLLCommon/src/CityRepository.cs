/*
 * Reads and writes City rows through one CommonEntities context that the repository creates and
 * keeps until Dispose. Whole-entity reads go through the static AutoMapper maps. List and search
 * queries instead project straight to CityModel inside the query and pick the country name by
 * LanguageId. Each write saves at once and stores the SaveChanges result in OperationResult from
 * the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using AutoMapper;
using DAL.Base;
using BLL.Base;
using Models.Base;
using Models.Common;
using DAL.Common;
using DALTATOArchitectureBase.Paging;

namespace BLL.Common
{
    public class CityRepository : BaseRepository, IRepository<CityModel, int>, IDisposable
    {
        #region Constructors

        private bool disposed = false;
        /// <summary>
        /// Created in the constructor and shared by every query and write of this instance; it is
        /// released only through Dispose.
        /// </summary>
        private readonly CommonEntities dbContext;

        public CityRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            dbContext = new CommonEntities(connectionString);
        }


        #endregion

        #region IDisposable

        /// <summary>
        /// Because disposed is checked before the context is released and set afterwards, repeated
        /// calls release the context at most once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    dbContext.Dispose();
                }
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Fill Methods

        public List<CityModel> GetAll()
        {
            // Loads every city. The City to CityModel map takes CountryName from Country.Name
            // whatever LanguageId is, unlike the projected queries below.
            return Mapper.Map<List<DAL.Common.City>, List<CityModel>>(dbContext.Cities.ToList());
        }

        /// <summary>
        /// A null countryCode turns the filter off and returns all cities. A plain int argument
        /// such as 5 binds to the non-nullable overload further down instead, and that overload
        /// does not set CountryName.
        /// </summary>
        public List<CityModel> GetCitiesByCountry(int? countryCode)
        {
            // LanguageId 1 selects the country's Arabic_Name and any other value its Name. The
            // projection runs in the query, so only these four fields are filled.
            return dbContext.Cities.Where(p => countryCode.HasValue == false || p.CountryCode == countryCode)
                .Select(p => new CityModel
                {
                    CityCode = p.CityCode,
                    Name = p.Name,
                    Arabic_Name = p.Arabic_Name,
                    CountryName= (int)LanguageId == 1 ? p.Country.Arabic_Name: p.Country.Name,
                }).ToList();
        }

        /// <summary>
        /// Builds the filtered query with GetCityQueryable, projects it the same way as
        /// GetCitiesByCountry and pages it with ToPagingResult and the request.
        /// </summary>
        public PagingResult<CityModel> GetCitiesquickSearch(Models.Common.CommonQuickSearchModel QuickSearch, PagingRequest pagingRequest)
        {
            return GetCityQueryable(QuickSearch).Select(p => new CityModel
            {
                CityCode = p.CityCode,
                Name = p.Name,
                Arabic_Name = p.Arabic_Name,
                CountryName = (int)LanguageId == 1 ? p.Country.Arabic_Name : p.Country.Name,
            }).ToPagingResult(pagingRequest);
        }

        private IQueryable<DAL.Common.City> GetCityQueryable(CommonQuickSearchModel QuickSearch)
        {
            var lstCity = dbContext.Cities.AsQueryable();
            // The two modes exclude each other. A normal search filters by SrcCountryCode only
            // when it has a value, while a quick search with empty or null text applies no filter
            // and returns every city.
            if (!QuickSearch.IsQuickSearch)
            {
                lstCity = lstCity.Where(p => !QuickSearch.SrcCountryCode.HasValue || p.CountryCode == QuickSearch.SrcCountryCode);
            }
            else if (QuickSearch.IsQuickSearch && !string.IsNullOrEmpty(QuickSearch.SrchQuickSearch))
            {
                lstCity = ApplayQuickSearch(QuickSearch, lstCity);
            }
            return lstCity;
        }
        /// <summary>
        /// Keeps a city when the text occurs in its own English or Arabic name or in either name of
        /// its country. For example, "Al" matches every city whose country's name contains "Al".
        /// </summary>
        private IQueryable<DAL.Common.City> ApplayQuickSearch(CommonQuickSearchModel search, IQueryable<DAL.Common.City> lstCity)
        {
            lstCity = lstCity.Where(p => p.Arabic_Name.Contains(search.SrchQuickSearch) ||
                p.Name.Contains(search.SrchQuickSearch) || 
                p.Country.Arabic_Name.Contains(search.SrchQuickSearch)||
                p.Country.Name.Contains(search.SrchQuickSearch)
                );
            return lstCity;
        }

        public CityModel GetById(int id)
        {
            // Single throws when no city has this code, so callers get an exception rather than
            // null.
            return Mapper.Map<DAL.Common.City, CityModel>(dbContext.Cities.Single(p => p.CityCode == id));
        }

        public int Add(CityModel model)
        {
            var City = Mapper.Map<CityModel, DAL.Common.City>(model);
            dbContext.Cities.Add(City);
            OperationResult = dbContext.SaveChanges();
            // Read after SaveChanges, so a key generated by the store is already on the entity.
            return City.CityCode;
        }

        public void Edit(CityModel model)
        {
            var City = dbContext.Cities.Single(p => p.CityCode == model.CityCode);

            // SetValues copies the model's values onto the tracked entity by property name.
            // Marking the entity Modified then writes every mapped column, changed or not.
            dbContext.Entry(City).CurrentValues.SetValues(model);
            dbContext.Entry(City).State = System.Data.Entity.EntityState.Modified;
            OperationResult = dbContext.SaveChanges();
            // A save that reports no affected rows is still recorded as 1 in OperationResult.
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }

        public void Delete(int id)
        {
            // Single throws for an unknown code, so nothing is removed and OperationResult keeps
            // its previous value.
            var City = dbContext.Cities.Single(p => p.CityCode == id);
            dbContext.Cities.Remove(City);
            OperationResult = dbContext.SaveChanges();
        }

        public List<CityModel> GetCities()
        {
            return dbContext.Cities.Select(s => new CityModel { CityCode = s.CityCode, Name = s.Name, Arabic_Name = s.Arabic_Name }).ToList();
        }

    
        /// <summary>
        /// Uses the same country filter as the nullable overload, but the country is required and
        /// only the code and both names are filled.
        /// </summary>
        public List<CityModel> GetCitiesByCountry(int countryId)
        {
            return dbContext.Cities.Where(w => w.CountryCode == countryId).Select(s => new CityModel { CityCode = s.CityCode, Name = s.Name, Arabic_Name = s.Arabic_Name }).ToList();
        }

        #endregion
    }
}
