/*
 * Holds a compensation request for a day of rest as the workflow uses it: employee, allowance type
 * and factors, track and final approval track, department, HR and final approval states, period
 * and year, closing flag and signatures. It implements IAuditModel.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class CompensationRequestForADayOfRestModel : IAuditModel
    {
        public string AllowanceTypeName { get; set; }
        public string CompensationType { get; set; }
        /// <summary>
        /// Non-nullable here, while BalanceFactor may be null.
        /// </summary>
        public double Factor { get; set; }
        public double? BalanceFactor { get; set; }
        public int FactorTypeCode { get; set; }
        public string FactorTypeName { get; set; }
        public long? CompensationRequestForADayOfRestId { get; set; }
        public long CompensationRequestForADayOfRestSignatureId { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public int AllowanceType { get; set; }
        public byte MainType { get; set; }
        public int TrackCode { get; set; }
        public int? FinalApprovalTrackCode { get; set; }
        public int DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public int FinalApproval { get; set; }
        public int RecordAddBy { get; set; }
        public DateTime RecordAddDate { get; set; }
        public DateTime RequestDate { get; set; }
        public string RequestReason { get; set; }
        public string RequestDateHijri { get; set; }
        public string AddDateHijri { get; set; }
        public int HRApproval { get; set; }
        public string CostCenter { get; set; }
        public byte DependOn { get; set; }
        public byte RequesStatus { get; set; }
        public byte Period { get; set; }
        /// <summary>
        /// A short here; other models hold PYear as an int.
        /// </summary>
        public short PYear { get; set; }
        public long? CancelRequestNumber { get; set; }
        public bool Closed { get; set; }
        public string TrackName { get; set; }
        public bool HaveAnyApproval { get; set; }
        public bool CantEdit { get; set; }
        /// <summary>
        /// No storage of its own: it reads and writes AllowanceType, so both always agree; setting
        /// it to 2 makes AllowanceType 2.
        /// </summary>
        public int CompensationAllowanceTypeCode { get => AllowanceType; set => AllowanceType = value; }
        /// <summary>
        /// No initializer, so null until set.
        /// </summary>
        public List<CompensationRequestForADayOfRestSignatureModel> CompensationRequestForADayOfRestSignatures { get; set; }
    }
}
