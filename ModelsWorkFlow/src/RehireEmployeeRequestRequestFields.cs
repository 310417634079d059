/*
 * Lists the rehire fields shown on a request, each as a string with a resource label, so the dates
 * are held as text rather than DateTime. No field is required or length-checked.
 */
using Models.WorkFlow.Resources;
using System.ComponentModel.DataAnnotations;

namespace Models.WorkFlow
{
    public class RehireEmployeeRequestRequestFields
    {
        [Display(ResourceType = typeof(RehireEmployeeRes), Name = nameof(RehireEmployeeRes.RehiringReasonLabel))]
        public string RehiringReason { get; set; }

        [Display(ResourceType = typeof(RehireEmployeeRes), Name = nameof(RehireEmployeeRes.HiringDateLabel))]
        public string HiringDate { get; set; }

        [Display(ResourceType = typeof(RehireEmployeeRes), Name = nameof(RehireEmployeeRes.ContractDateLabel))]
        public string ContractDate { get; set; }

        [Display(ResourceType = typeof(RehireEmployeeRes), Name = nameof(RehireEmployeeRes.ContractExpiryDateLabel))]
        public string ContractExpiryDate { get; set; }

        [Display(ResourceType = typeof(RehireEmployeeRes), Name = nameof(RehireEmployeeRes.ContractNameArLabel))]
        public string ContractNameAr { get; set; }

        /// <summary>
        /// The English contract name uses the ContractNameLabel resource, while the Arabic name has
        /// its own ContractNameArLabel.
        /// </summary>
        [Display(ResourceType = typeof(RehireEmployeeRes), Name = nameof(RehireEmployeeRes.ContractNameLabel))]
        public string ContractNameEn { get; set; }
    }
}
