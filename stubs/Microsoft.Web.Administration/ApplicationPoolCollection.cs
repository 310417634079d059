// Part of the IIS management stand-in: the application pools of the server (none here until added).
using System.Collections.ObjectModel;

namespace Microsoft.Web.Administration
{
    public class ApplicationPoolCollection : Collection<ApplicationPool>
    {
        public ApplicationPool Add(string name)
        {
            var pool = new ApplicationPool { Name = name };
            Add(pool);
            return pool;
        }
    }
}
