/*
 * Holds the input of a rehire request and the grid row that lists such requests.
 */
using Models.Common;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using System;
using System.ComponentModel.DataAnnotations;

namespace Models.WorkFlow
{
    public class RehireEmployeeRequestModel
    {
        public int? MasterRequestCode { get; set; }

        public byte ContractCode { get; set; }

        /// <summary>
        /// The dates are nullable, so Required fails when one is missing. The resource names are
        /// string literals, so renaming a resource entry is not checked at compile time.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(RehireEmployeeRes), ErrorMessageResourceName = "HiringDateRequired")]
        public DateTime? HiringDate { get; set; }

        [Required(ErrorMessageResourceType = typeof(RehireEmployeeRes), ErrorMessageResourceName = "ContractDateRequired")]
        public DateTime? ContractDate { get; set; }

        [Required(ErrorMessageResourceType = typeof(RehireEmployeeRes), ErrorMessageResourceName = "ContractExpiryDateRequired")]
        public DateTime? ContractExpiryDate { get; set; }

        public string ContractName { get; set; }
        public virtual ContractModel ContractNavigation { get; set; }
    }

    /// <summary>
    /// Adds the contract fields to the shared master request grid row; here the dates are
    /// non-nullable, unlike in the input model.
    /// </summary>
    public class RehireEmployeeRequestOutPutGridModel : WfMasterRequestOutPutGridModel
    {
        public byte ContractCode { get; set; }
        public DateTime HiringDate { get; set; }
        public DateTime ContractDate { get; set; }
        public DateTime ContractExpiryDate { get; set; }
        public string ContractName { get; set; }
    }
}
