using BLL.Base;
using Models.Base;

namespace BLL.Common
{
    /// <summary>
    /// The employees' tasks of a branch database; the profile reads them through the workflow's
    /// web api.
    /// </summary>
    public class TaskRepository : BaseRepository
    {
        public TaskRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }
    }
}
