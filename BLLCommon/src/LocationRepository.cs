using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using DAL.Common;
using DALTATOArchitectureBase.Paging;
using Models.Base;

namespace BLL.Common
{
    /// <summary>
    /// The work locations of the branch.
    /// </summary>
    public class LocationRepository : BaseRepository, IDisposable
    {
        private readonly CommonEntities _dbContext;
        private bool _disposed;

        public LocationRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new CommonEntities(connectionString);
        }

        /// <summary>
        /// The code of the branch's main location; throws when none is marked main.
        /// </summary>
        public byte GetMainLocation()
        {
            return _dbContext.Locations.Where(p => p.IsMainLocation).OrderBy(p => p.LocationCode).Select(p => p.LocationCode).First();
        }

        /// <summary>
        /// Every location of the branch.
        /// </summary>
        public List<LocationModel> GetLocations()
        {
            return DapperDataLayer.Query<LocationModel>(ConnectionString,
                "SELECT [LocationCode], [Name], [Arabic_Name] FROM [dbo].[Location] ORDER BY [LocationCode]").ToList();
        }

        /// <summary>
        /// Every location, its names preceded by its code ("1 - Head office").
        /// </summary>
        public List<LocationModel> GetLocationsWithCodes()
        {
            return GetLocationsAccess(null, DropDownTextKinds.CodeAndName);
        }

        /// <summary>
        /// The locations among the codes given (every location when none are given), named as the kind asks:
        /// the code alone (Code), the code and the name (WithCode, WithCodeFully, CodeAndName), else the name.
        /// </summary>
        public List<LocationModel> GetLocationsAccess(List<int> locationCodes, DropDownTextKinds kind)
        {
            var locations = GetLocations().Where(p => locationCodes == null || locationCodes.Contains(p.LocationCode)).ToList();
            foreach (var location in locations)
            {
                switch (kind)
                {
                    case DropDownTextKinds.Code:
                        location.Name = location.Arabic_Name = location.LocationCode.ToString();
                        break;
                    case DropDownTextKinds.WithCode:
                    case DropDownTextKinds.WithCodeFully:
                    case DropDownTextKinds.CodeAndName:
                        location.Name = location.LocationCode + " - " + location.Name;
                        location.Arabic_Name = location.LocationCode + " - " + location.Arabic_Name;
                        break;
                }
            }
            return locations;
        }

        /// <summary>
        /// A page of the locations among the codes given, with their logos; a quick search matches the code or either name.
        /// </summary>
        public PagingResult<LocationModel> GetLocationsAccessWithLogo(QuickSearchModel search, PagingRequest pagingRequest, List<int> locationCodes)
        {
            var locations = DapperDataLayer.Query<LocationModel>(ConnectionString,
                    "SELECT [LocationCode], [Name], [Arabic_Name], [LocationLogo] FROM [dbo].[Location] ORDER BY [LocationCode]")
                .Where(p => locationCodes == null || locationCodes.Contains(p.LocationCode)).AsQueryable();
            if (search != null && search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                locations = locations.Where(p => p.LocationCode.ToString().Contains(search.SrchQuickSearch) || (p.Name ?? "").Contains(search.SrchQuickSearch) || (p.Arabic_Name ?? "").Contains(search.SrchQuickSearch));
            }
            return locations.ToPagingResult(pagingRequest);
        }

        /// <summary>
        /// The location with this code, or null.
        /// </summary>
        public LocationModel GetById(int locationCode)
        {
            return DapperDataLayer.Query<LocationModel>(ConnectionString,
                "SELECT [LocationCode], [Name], [Arabic_Name], [LocationLogo] FROM [dbo].[Location] WHERE [LocationCode] = @LocationCode",
                new Dictionary<string, object> { { "LocationCode", locationCode } }).FirstOrDefault();
        }

        /// <summary>
        /// Sets the file name of the location's logo; OperationResult is the rows written.
        /// </summary>
        public void UpdateLocationLogo(int locationCode, string locationLogo)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[Location] SET [LocationLogo] = @LocationLogo WHERE [LocationCode] = @LocationCode",
                new Dictionary<string, object> { { "LocationLogo", locationLogo }, { "LocationCode", locationCode } });
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed && disposing)
            {
                _dbContext.Dispose();
            }
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
