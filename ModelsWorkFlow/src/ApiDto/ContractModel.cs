/*
 * Describes a contract by its code, names, serial and period, together with its project contracts.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ContractModel
    {
        public int ContractCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
        /// <summary>
        /// Period is a byte, so its range is 0 to 255.
        /// </summary>
        public byte Period { get; set; }
        public List<Models.Common.ProjectContractModel> ProjectContracts { get; set; }
        public string Serial { get; set; }
    }
}
