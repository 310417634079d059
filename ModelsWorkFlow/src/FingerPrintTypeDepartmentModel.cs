/*
 * Pairs a fingerprint type code with a department code, and carries the department's API model
 * with them.
 */
using Models.WorkFlow.ApiDto;

namespace Models.WorkFlow
{
    public class FingerPrintTypeDepartmentModel
    {
        /// <summary>
        /// The only nullable code here, so a link can exist without this code set.
        /// </summary>
        public int? FingerPrintTypeDepartmentCode { get; set; }
        public int FingerPrintTypeCode { get; set; }
        public string DepartmentCode { get; set; }
        public ApiDepartmentModel Department { get; set; }
    }
}
