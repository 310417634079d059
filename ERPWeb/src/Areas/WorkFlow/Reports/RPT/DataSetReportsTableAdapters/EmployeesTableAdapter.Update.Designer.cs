namespace ERPWeb.Areas.WorkFlow.Reports.RPT.DataSetReportsTableAdapters {
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    public partial class EmployeesTableAdapter : global::System.ComponentModel.Component {

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Update, true)]
        public virtual int Update(int EmployeeCode, string Name, string Arabic_Name, global::System.Nullable<bool> Sex, global::System.Nullable<System.DateTime> BirthDate, string BirthDateHijri, global::System.Nullable<int> BirthCityCode, string BirthDestination, string BirthDestinationArabic, global::System.Nullable<byte> LocationCode, string DivisionCode, string DepartmentCode, string SectionCode, string PositionCode, global::System.Nullable<byte> LevelCode, global::System.Nullable<double> LokerNumber, global::System.Nullable<byte> IDTypeCode, string IdIssueFrom, string IdIssueFromArabic, string IdNumber, string IDpolice_station, global::System.Nullable<int> IdCityCode, global::System.Nullable<System.DateTime> IdIssueDate, global::System.Nullable<System.DateTime> IdExpireDate, string Blood, global::System.Nullable<byte> Children_Number, global::System.Nullable<byte> ContractCode, global::System.Nullable<System.DateTime> HiringDate, string HiringDateHijri, global::System.Nullable<System.DateTime> ContractDate, string ContractDateHijri, global::System.Nullable<System.DateTime> ContractExpireDate, string ContractExpireDateHijri, global::System.Nullable<System.DateTime> ProbationDate, string ProbationDateHijri, global::System.Nullable<System.DateTime> ExperienceDate, string ExperienceDateHijri, global::System.Nullable<System.DateTime> NextWageReviewDate, global::System.Nullable<System.DateTime> LastWage, string LastWageHijri, global::System.Nullable<System.DateTime> ChainDate, global::System.Nullable<byte> InsuranceCode, global::System.Nullable<double> InsuranceNumber, string InsureDateHijri, global::System.Nullable<byte> ReligionCode, global::System.Nullable<byte> NationalityCode, global::System.Nullable<double> TotalSalary, global::System.Nullable<byte> MaritalCode, global::System.Nullable<byte> RestaurantCode, global::System.Nullable<byte> GeneralTypeCode, global::System.Nullable<byte> CurrencyCode, global::System.Nullable<double> TempValue, global::System.Nullable<bool> New, global::System.Nullable<byte> ResignationCode, global::System.Nullable<System.DateTime> ResignationDate, string ResignationDateHijri, global::System.Nullable<bool> Hirable, string ResignationComment, global::System.Nullable<byte> BankCode, string BankAccountNumber, string MedicalId, global::System.Nullable<byte> Active, global::System.Nullable<byte> GuestCode, global::System.Nullable<int> CityCode, string EngFullAddress, string ArabicFullAddress, string OldFullAddress, string Area, string Police_Station, string EngArea, string EngPolice_Station, global::System.Nullable<double> Minimum12, global::System.Nullable<double> FixedServeCharge, string MotherName, string Telephone, string Mobile, string EMail, global::System.Nullable<double> CurrPercent, global::System.Nullable<bool> Hidden, global::System.Nullable<bool> Transfer, global::System.Nullable<byte> VacationCalcCode, global::System.Nullable<double> DayRate, string AccountCode, string CostCenter, string AccountHours, global::System.Nullable<double> OldSalary, string RoomNumber, global::System.Nullable<bool> RetestMedical, global::System.Nullable<double> Liveinsurance, global::System.Nullable<double> BasicSalary, global::System.Nullable<double> AutoGrossUpTo, global::System.Nullable<double> ServiceFixedFactor, global::System.Nullable<double> Cola, global::System.Nullable<double> Otherallowance, global::System.Nullable<bool> StopPayment, global::System.Nullable<bool> NotApplicableToHolidayAllowance, global::System.Nullable<bool> TaskForce, global::System.Nullable<double> ExSalary, global::System.Nullable<byte> Security, global::System.Nullable<bool> ColleagueBox, string StopSalaryReason, global::System.Nullable<bool> NotApplicableToTransportationAllowance, global::System.Nullable<bool> StopSalary, global::System.Nullable<System.DateTime> ResignationPostingDate, string ResignationPostingDateHijri, global::System.Nullable<bool> NoTaxAbsolution, global::System.Nullable<bool> NoTaxes, global::System.Nullable<bool> OutofattendanceMachine, global::System.Nullable<bool> NoGrossForTaxes, global::System.Nullable<bool> StopServiceCharge, global::System.Nullable<bool> NoGrossForinsurance, global::System.Nullable<bool> TaxsForNotResident, global::System.Nullable<int> PensionCode, global::System.Nullable<byte> GrossUpCode, global::System.Nullable<bool> StopPaymentThisMonthOnly, string SpecialID, global::System.Nullable<int> TimeRuleCode, global::System.Nullable<byte> EmployeeType, global::System.Nullable<double> WorkHoures, global::System.Nullable<double> SickOld, global::System.Nullable<int> TaxTypeCode, global::System.Nullable<int> HRStatusCode, global::System.Nullable<int> PayStatusCode, global::System.Nullable<bool> KeepHimActiveForOneMonth, global::System.Nullable<System.DateTime> PostingRecordDate, global::System.Nullable<double> LastMyoffsetBoll, global::System.Nullable<int> EmployeeGradeCode, global::System.Nullable<int> ProjectCode, int Original_EmployeeCode) {
            this.Adapter.UpdateCommand.Parameters[0].Value = ((int)(EmployeeCode));
            if ((Name == null)) {
                this.Adapter.UpdateCommand.Parameters[1].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[1].Value = ((string)(Name));
            }
            if ((Arabic_Name == null)) {
                this.Adapter.UpdateCommand.Parameters[2].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[2].Value = ((string)(Arabic_Name));
            }
            if ((Sex.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[3].Value = ((bool)(Sex.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[3].Value = global::System.DBNull.Value;
            }
            if ((BirthDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[4].Value = ((System.DateTime)(BirthDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[4].Value = global::System.DBNull.Value;
            }
            if ((BirthDateHijri == null)) {
                this.Adapter.UpdateCommand.Parameters[5].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[5].Value = ((string)(BirthDateHijri));
            }
            if ((BirthCityCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[6].Value = ((int)(BirthCityCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[6].Value = global::System.DBNull.Value;
            }
            if ((BirthDestination == null)) {
                this.Adapter.UpdateCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[7].Value = ((string)(BirthDestination));
            }
            if ((BirthDestinationArabic == null)) {
                this.Adapter.UpdateCommand.Parameters[8].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[8].Value = ((string)(BirthDestinationArabic));
            }
            if ((LocationCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[9].Value = ((byte)(LocationCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[9].Value = global::System.DBNull.Value;
            }
            if ((DivisionCode == null)) {
                this.Adapter.UpdateCommand.Parameters[10].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[10].Value = ((string)(DivisionCode));
            }
            if ((DepartmentCode == null)) {
                this.Adapter.UpdateCommand.Parameters[11].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[11].Value = ((string)(DepartmentCode));
            }
            if ((SectionCode == null)) {
                this.Adapter.UpdateCommand.Parameters[12].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[12].Value = ((string)(SectionCode));
            }
            if ((PositionCode == null)) {
                this.Adapter.UpdateCommand.Parameters[13].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[13].Value = ((string)(PositionCode));
            }
            if ((LevelCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[14].Value = ((byte)(LevelCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[14].Value = global::System.DBNull.Value;
            }
            if ((LokerNumber.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[15].Value = ((double)(LokerNumber.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[15].Value = global::System.DBNull.Value;
            }
            if ((IDTypeCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[16].Value = ((byte)(IDTypeCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[16].Value = global::System.DBNull.Value;
            }
            if ((IdIssueFrom == null)) {
                this.Adapter.UpdateCommand.Parameters[17].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[17].Value = ((string)(IdIssueFrom));
            }
            if ((IdIssueFromArabic == null)) {
                this.Adapter.UpdateCommand.Parameters[18].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[18].Value = ((string)(IdIssueFromArabic));
            }
            if ((IdNumber == null)) {
                this.Adapter.UpdateCommand.Parameters[19].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[19].Value = ((string)(IdNumber));
            }
            if ((IDpolice_station == null)) {
                this.Adapter.UpdateCommand.Parameters[20].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[20].Value = ((string)(IDpolice_station));
            }
            if ((IdCityCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[21].Value = ((int)(IdCityCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[21].Value = global::System.DBNull.Value;
            }
            if ((IdIssueDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[22].Value = ((System.DateTime)(IdIssueDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[22].Value = global::System.DBNull.Value;
            }
            if ((IdExpireDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[23].Value = ((System.DateTime)(IdExpireDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[23].Value = global::System.DBNull.Value;
            }
            if ((Blood == null)) {
                this.Adapter.UpdateCommand.Parameters[24].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[24].Value = ((string)(Blood));
            }
            if ((Children_Number.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[25].Value = ((byte)(Children_Number.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[25].Value = global::System.DBNull.Value;
            }
            if ((ContractCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[26].Value = ((byte)(ContractCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[26].Value = global::System.DBNull.Value;
            }
            if ((HiringDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[27].Value = ((System.DateTime)(HiringDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[27].Value = global::System.DBNull.Value;
            }
            if ((HiringDateHijri == null)) {
                this.Adapter.UpdateCommand.Parameters[28].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[28].Value = ((string)(HiringDateHijri));
            }
            if ((ContractDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[29].Value = ((System.DateTime)(ContractDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[29].Value = global::System.DBNull.Value;
            }
            if ((ContractDateHijri == null)) {
                this.Adapter.UpdateCommand.Parameters[30].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[30].Value = ((string)(ContractDateHijri));
            }
            if ((ContractExpireDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[31].Value = ((System.DateTime)(ContractExpireDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[31].Value = global::System.DBNull.Value;
            }
            if ((ContractExpireDateHijri == null)) {
                this.Adapter.UpdateCommand.Parameters[32].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[32].Value = ((string)(ContractExpireDateHijri));
            }
            if ((ProbationDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[33].Value = ((System.DateTime)(ProbationDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[33].Value = global::System.DBNull.Value;
            }
            if ((ProbationDateHijri == null)) {
                this.Adapter.UpdateCommand.Parameters[34].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[34].Value = ((string)(ProbationDateHijri));
            }
            if ((ExperienceDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[35].Value = ((System.DateTime)(ExperienceDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[35].Value = global::System.DBNull.Value;
            }
            if ((ExperienceDateHijri == null)) {
                this.Adapter.UpdateCommand.Parameters[36].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[36].Value = ((string)(ExperienceDateHijri));
            }
            if ((NextWageReviewDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[37].Value = ((System.DateTime)(NextWageReviewDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[37].Value = global::System.DBNull.Value;
            }
            if ((LastWage.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[38].Value = ((System.DateTime)(LastWage.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[38].Value = global::System.DBNull.Value;
            }
            if ((LastWageHijri == null)) {
                this.Adapter.UpdateCommand.Parameters[39].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[39].Value = ((string)(LastWageHijri));
            }
            if ((ChainDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[40].Value = ((System.DateTime)(ChainDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[40].Value = global::System.DBNull.Value;
            }
            if ((InsuranceCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[41].Value = ((byte)(InsuranceCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[41].Value = global::System.DBNull.Value;
            }
            if ((InsuranceNumber.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[42].Value = ((double)(InsuranceNumber.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[42].Value = global::System.DBNull.Value;
            }
            if ((InsureDateHijri == null)) {
                this.Adapter.UpdateCommand.Parameters[43].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[43].Value = ((string)(InsureDateHijri));
            }
            if ((ReligionCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[44].Value = ((byte)(ReligionCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[44].Value = global::System.DBNull.Value;
            }
            if ((NationalityCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[45].Value = ((byte)(NationalityCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[45].Value = global::System.DBNull.Value;
            }
            if ((TotalSalary.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[46].Value = ((double)(TotalSalary.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[46].Value = global::System.DBNull.Value;
            }
            if ((MaritalCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[47].Value = ((byte)(MaritalCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[47].Value = global::System.DBNull.Value;
            }
            if ((RestaurantCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[48].Value = ((byte)(RestaurantCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[48].Value = global::System.DBNull.Value;
            }
            if ((GeneralTypeCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[49].Value = ((byte)(GeneralTypeCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[49].Value = global::System.DBNull.Value;
            }
            if ((CurrencyCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[50].Value = ((byte)(CurrencyCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[50].Value = global::System.DBNull.Value;
            }
            if ((TempValue.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[51].Value = ((double)(TempValue.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[51].Value = global::System.DBNull.Value;
            }
            if ((New.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[52].Value = ((bool)(New.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[52].Value = global::System.DBNull.Value;
            }
            if ((ResignationCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[53].Value = ((byte)(ResignationCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[53].Value = global::System.DBNull.Value;
            }
            if ((ResignationDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[54].Value = ((System.DateTime)(ResignationDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[54].Value = global::System.DBNull.Value;
            }
            if ((ResignationDateHijri == null)) {
                this.Adapter.UpdateCommand.Parameters[55].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[55].Value = ((string)(ResignationDateHijri));
            }
            if ((Hirable.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[56].Value = ((bool)(Hirable.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[56].Value = global::System.DBNull.Value;
            }
            if ((ResignationComment == null)) {
                this.Adapter.UpdateCommand.Parameters[57].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[57].Value = ((string)(ResignationComment));
            }
            if ((BankCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[58].Value = ((byte)(BankCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[58].Value = global::System.DBNull.Value;
            }
            if ((BankAccountNumber == null)) {
                this.Adapter.UpdateCommand.Parameters[59].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[59].Value = ((string)(BankAccountNumber));
            }
            if ((MedicalId == null)) {
                this.Adapter.UpdateCommand.Parameters[60].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[60].Value = ((string)(MedicalId));
            }
            if ((Active.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[61].Value = ((byte)(Active.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[61].Value = global::System.DBNull.Value;
            }
            if ((GuestCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[62].Value = ((byte)(GuestCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[62].Value = global::System.DBNull.Value;
            }
            if ((CityCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[63].Value = ((int)(CityCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[63].Value = global::System.DBNull.Value;
            }
            if ((EngFullAddress == null)) {
                this.Adapter.UpdateCommand.Parameters[64].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[64].Value = ((string)(EngFullAddress));
            }
            if ((ArabicFullAddress == null)) {
                this.Adapter.UpdateCommand.Parameters[65].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[65].Value = ((string)(ArabicFullAddress));
            }
            if ((OldFullAddress == null)) {
                this.Adapter.UpdateCommand.Parameters[66].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[66].Value = ((string)(OldFullAddress));
            }
            if ((Area == null)) {
                this.Adapter.UpdateCommand.Parameters[67].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[67].Value = ((string)(Area));
            }
            if ((Police_Station == null)) {
                this.Adapter.UpdateCommand.Parameters[68].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[68].Value = ((string)(Police_Station));
            }
            if ((EngArea == null)) {
                this.Adapter.UpdateCommand.Parameters[69].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[69].Value = ((string)(EngArea));
            }
            if ((EngPolice_Station == null)) {
                this.Adapter.UpdateCommand.Parameters[70].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[70].Value = ((string)(EngPolice_Station));
            }
            if ((Minimum12.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[71].Value = ((double)(Minimum12.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[71].Value = global::System.DBNull.Value;
            }
            if ((FixedServeCharge.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[72].Value = ((double)(FixedServeCharge.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[72].Value = global::System.DBNull.Value;
            }
            if ((MotherName == null)) {
                this.Adapter.UpdateCommand.Parameters[73].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[73].Value = ((string)(MotherName));
            }
            if ((Telephone == null)) {
                this.Adapter.UpdateCommand.Parameters[74].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[74].Value = ((string)(Telephone));
            }
            if ((Mobile == null)) {
                this.Adapter.UpdateCommand.Parameters[75].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[75].Value = ((string)(Mobile));
            }
            if ((EMail == null)) {
                this.Adapter.UpdateCommand.Parameters[76].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[76].Value = ((string)(EMail));
            }
            if ((CurrPercent.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[77].Value = ((double)(CurrPercent.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[77].Value = global::System.DBNull.Value;
            }
            if ((Hidden.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[78].Value = ((bool)(Hidden.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[78].Value = global::System.DBNull.Value;
            }
            if ((Transfer.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[79].Value = ((bool)(Transfer.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[79].Value = global::System.DBNull.Value;
            }
            if ((VacationCalcCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[80].Value = ((byte)(VacationCalcCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[80].Value = global::System.DBNull.Value;
            }
            if ((DayRate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[81].Value = ((double)(DayRate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[81].Value = global::System.DBNull.Value;
            }
            if ((AccountCode == null)) {
                this.Adapter.UpdateCommand.Parameters[82].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[82].Value = ((string)(AccountCode));
            }
            if ((CostCenter == null)) {
                this.Adapter.UpdateCommand.Parameters[83].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[83].Value = ((string)(CostCenter));
            }
            if ((AccountHours == null)) {
                this.Adapter.UpdateCommand.Parameters[84].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[84].Value = ((string)(AccountHours));
            }
            if ((OldSalary.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[85].Value = ((double)(OldSalary.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[85].Value = global::System.DBNull.Value;
            }
            if ((RoomNumber == null)) {
                this.Adapter.UpdateCommand.Parameters[86].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[86].Value = ((string)(RoomNumber));
            }
            if ((RetestMedical.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[87].Value = ((bool)(RetestMedical.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[87].Value = global::System.DBNull.Value;
            }
            if ((Liveinsurance.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[88].Value = ((double)(Liveinsurance.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[88].Value = global::System.DBNull.Value;
            }
            if ((BasicSalary.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[89].Value = ((double)(BasicSalary.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[89].Value = global::System.DBNull.Value;
            }
            if ((AutoGrossUpTo.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[90].Value = ((double)(AutoGrossUpTo.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[90].Value = global::System.DBNull.Value;
            }
            if ((ServiceFixedFactor.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[91].Value = ((double)(ServiceFixedFactor.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[91].Value = global::System.DBNull.Value;
            }
            if ((Cola.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[92].Value = ((double)(Cola.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[92].Value = global::System.DBNull.Value;
            }
            if ((Otherallowance.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[93].Value = ((double)(Otherallowance.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[93].Value = global::System.DBNull.Value;
            }
            if ((StopPayment.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[94].Value = ((bool)(StopPayment.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[94].Value = global::System.DBNull.Value;
            }
            if ((NotApplicableToHolidayAllowance.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[95].Value = ((bool)(NotApplicableToHolidayAllowance.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[95].Value = global::System.DBNull.Value;
            }
            if ((TaskForce.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[96].Value = ((bool)(TaskForce.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[96].Value = global::System.DBNull.Value;
            }
            if ((ExSalary.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[97].Value = ((double)(ExSalary.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[97].Value = global::System.DBNull.Value;
            }
            if ((Security.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[98].Value = ((byte)(Security.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[98].Value = global::System.DBNull.Value;
            }
            if ((ColleagueBox.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[99].Value = ((bool)(ColleagueBox.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[99].Value = global::System.DBNull.Value;
            }
            if ((StopSalaryReason == null)) {
                this.Adapter.UpdateCommand.Parameters[100].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[100].Value = ((string)(StopSalaryReason));
            }
            if ((NotApplicableToTransportationAllowance.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[101].Value = ((bool)(NotApplicableToTransportationAllowance.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[101].Value = global::System.DBNull.Value;
            }
            if ((StopSalary.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[102].Value = ((bool)(StopSalary.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[102].Value = global::System.DBNull.Value;
            }
            if ((ResignationPostingDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[103].Value = ((System.DateTime)(ResignationPostingDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[103].Value = global::System.DBNull.Value;
            }
            if ((ResignationPostingDateHijri == null)) {
                this.Adapter.UpdateCommand.Parameters[104].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[104].Value = ((string)(ResignationPostingDateHijri));
            }
            if ((NoTaxAbsolution.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[105].Value = ((bool)(NoTaxAbsolution.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[105].Value = global::System.DBNull.Value;
            }
            if ((NoTaxes.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[106].Value = ((bool)(NoTaxes.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[106].Value = global::System.DBNull.Value;
            }
            if ((OutofattendanceMachine.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[107].Value = ((bool)(OutofattendanceMachine.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[107].Value = global::System.DBNull.Value;
            }
            if ((NoGrossForTaxes.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[108].Value = ((bool)(NoGrossForTaxes.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[108].Value = global::System.DBNull.Value;
            }
            if ((StopServiceCharge.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[109].Value = ((bool)(StopServiceCharge.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[109].Value = global::System.DBNull.Value;
            }
            if ((NoGrossForinsurance.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[110].Value = ((bool)(NoGrossForinsurance.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[110].Value = global::System.DBNull.Value;
            }
            if ((TaxsForNotResident.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[111].Value = ((bool)(TaxsForNotResident.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[111].Value = global::System.DBNull.Value;
            }
            if ((PensionCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[112].Value = ((int)(PensionCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[112].Value = global::System.DBNull.Value;
            }
            if ((GrossUpCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[113].Value = ((byte)(GrossUpCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[113].Value = global::System.DBNull.Value;
            }
            if ((StopPaymentThisMonthOnly.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[114].Value = ((bool)(StopPaymentThisMonthOnly.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[114].Value = global::System.DBNull.Value;
            }
            if ((SpecialID == null)) {
                this.Adapter.UpdateCommand.Parameters[115].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[115].Value = ((string)(SpecialID));
            }
            if ((TimeRuleCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[116].Value = ((int)(TimeRuleCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[116].Value = global::System.DBNull.Value;
            }
            if ((EmployeeType.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[117].Value = ((byte)(EmployeeType.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[117].Value = global::System.DBNull.Value;
            }
            if ((WorkHoures.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[118].Value = ((double)(WorkHoures.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[118].Value = global::System.DBNull.Value;
            }
            if ((SickOld.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[119].Value = ((double)(SickOld.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[119].Value = global::System.DBNull.Value;
            }
            if ((TaxTypeCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[120].Value = ((int)(TaxTypeCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[120].Value = global::System.DBNull.Value;
            }
            if ((HRStatusCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[121].Value = ((int)(HRStatusCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[121].Value = global::System.DBNull.Value;
            }
            if ((PayStatusCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[122].Value = ((int)(PayStatusCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[122].Value = global::System.DBNull.Value;
            }
            if ((KeepHimActiveForOneMonth.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[123].Value = ((bool)(KeepHimActiveForOneMonth.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[123].Value = global::System.DBNull.Value;
            }
            if ((PostingRecordDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[124].Value = ((System.DateTime)(PostingRecordDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[124].Value = global::System.DBNull.Value;
            }
            if ((LastMyoffsetBoll.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[125].Value = ((double)(LastMyoffsetBoll.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[125].Value = global::System.DBNull.Value;
            }
            if ((EmployeeGradeCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[126].Value = ((int)(EmployeeGradeCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[126].Value = global::System.DBNull.Value;
            }
            if ((ProjectCode.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[127].Value = ((int)(ProjectCode.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[127].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[128].Value = ((int)(Original_EmployeeCode));
            System.Data.ConnectionState previousConnectionState = this.Adapter.UpdateCommand.Connection.State;
            if (((this.Adapter.UpdateCommand.Connection.State & System.Data.ConnectionState.Open) 
                        != System.Data.ConnectionState.Open)) {
                this.Adapter.UpdateCommand.Connection.Open();
            }
            try {
                int returnValue = this.Adapter.UpdateCommand.ExecuteNonQuery();
                return returnValue;
            }
            finally {
                if ((previousConnectionState == System.Data.ConnectionState.Closed)) {
                    this.Adapter.UpdateCommand.Connection.Close();
                }
            }
        }
    }
}
