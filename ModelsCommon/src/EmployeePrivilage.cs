using System.Collections.Generic;

namespace Models.Common
{
    /// <summary>
    /// The employees and sections a user may see when privileges follow the organization structure.
    /// </summary>
    public class EmployeePrivilage
    {
        public List<int> UserEmployees { get; set; }
        public List<string> UserSections { get; set; }
    }
}
