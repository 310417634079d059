using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The departments of the branch database (table Departments).
    /// </summary>
    public class DepartmentRepository : BaseRepository
    {
        public DepartmentRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// Every department, by code.
        /// </summary>
        public List<DepartmentModel> GetAllDepartments()
        {
            return DapperDataLayer.Query<DepartmentModel>(ConnectionString,
                       "SELECT [DepartmentCode], [Name], [Arabic_Name] FROM [dbo].[Departments] ORDER BY [DepartmentCode]",
                       new Dictionary<string, object>())
                   .ToList();
        }
    }
}
