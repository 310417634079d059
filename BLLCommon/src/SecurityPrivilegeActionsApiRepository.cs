using BLL.Base;
using Models.Base;

namespace BLL.Common
{
    /// <summary>
    /// The API end points of the privileges (SecurityPrivilegeEndPoints).
    /// </summary>
    public class SecurityPrivilegeActionsApiRepository : BaseRepository
    {
        public SecurityPrivilegeActionsApiRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }
    }
}
