using System;
using System.Linq;
using BLL.Base;
using DAL.Common;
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
