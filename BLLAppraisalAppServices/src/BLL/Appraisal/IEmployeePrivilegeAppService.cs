/*
 * Declares the supervisor privilege calls: section reads, overall and by location, the employee
 * codes and employee rows under an id, and one save that takes the sections, a location code and
 * the employees together.
 */
using Models.Appraisal;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Appraisal
{
    /// <summary>
    /// What the screens and the other services call on EmployeePrivilegeAppService.
    /// </summary>
    public interface IEmployeePrivilegeAppService
    {
        IList<SupervisorPrivilegeSectionModel> GetAll();
        List<int> GetSupervisorPrivilegEmployeeLst(int id);
        IList<SupervisorPrivilegeEmployeeModel> GetAllEmployee(int id);
        IList<SupervisorPrivilegeSectionModel> GetAllByLocation(int id, byte locationCode);
        /// <summary>
        /// Both lists and the location go into one call, and a single int comes back.
        /// </summary>
        int SupervisorPrivilegeSections(List<SupervisorPrivilegeSectionModel> supervisorPrivilegeSections, byte locationCode, List<SupervisorPrivilegeEmployeeModel> supervisorPrivilegeEmployees);
    }
}
