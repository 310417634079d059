/*
 * Writes one employee row to a database by filling the adapter's insert command with 128
 * positional parameter values and running it. The Insert method copies its arguments into
 * InsertCommand.Parameters by index, turning a null string or an empty Nullable into DBNull.Value
 * and passing every other value through with its own type. It then makes sure the command's
 * connection is open, runs the command as a non-query, and closes the connection afterwards only
 * if it was closed before the call. Component and data-object attributes on the class let
 * design-time tools and data-source controls find its Insert method.
 */
namespace ERPWeb.Areas.NotificationService.Reports.reportsDataSetTableAdapters {
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    [global::System.ComponentModel.DesignerAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner" +
        ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
    public partial class EmployeesTableAdapter : global::System.ComponentModel.Component {
        /// <summary>
        /// DataObjectMethodAttribute marks Insert as the default insert method for data-source
        /// controls. DebuggerNonUserCode lets the debugger step over this body when only user code
        /// is debugged. The method is virtual, so a derived adapter can override how the row is
        /// written. Callers get back the integer that ExecuteNonQuery reports.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "16.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(int EmployeeCode, string Name, string Arabic_Name, System.Nullable<bool> Sex, System.Nullable<System.DateTime> BirthDate, System.Nullable<int> BirthCityCode, string BirthDestination, string BirthDestinationArabic, System.Nullable<byte> LocationCode, string DivisionCode, string DepartmentCode, string SectionCode, string PositionCode, System.Nullable<byte> LevelCode, System.Nullable<double> LokerNumber, System.Nullable<byte> IDTypeCode, string IdIssueFrom, string IdIssueFromArabic, string IdNumber, string IDpolice_station, System.Nullable<int> IdCityCode, System.Nullable<System.DateTime> IdIssueDate, System.Nullable<System.DateTime> IdExpireDate, string Blood, System.Nullable<byte> Children_Number, System.Nullable<byte> ContractCode, System.Nullable<System.DateTime> HiringDate, System.Nullable<System.DateTime> ContractDate, System.Nullable<System.DateTime> ContractExpireDate, System.Nullable<System.DateTime> ProbationDate, System.Nullable<System.DateTime> ExperienceDate, System.Nullable<System.DateTime> NextWageReviewDate, System.Nullable<System.DateTime> LastWage, System.Nullable<System.DateTime> ChainDate, System.Nullable<byte> InsuranceCode, System.Nullable<double> InsuranceNumber, System.Nullable<byte> ReligionCode, System.Nullable<byte> NationalityCode, System.Nullable<double> TotalSalary, System.Nullable<byte> MaritalCode, System.Nullable<byte> RestaurantCode, System.Nullable<byte> GeneralTypeCode, System.Nullable<byte> CurrencyCode, System.Nullable<double> TempValue, System.Nullable<double> SickOld, System.Nullable<bool> New, System.Nullable<byte> ResignationCode, System.Nullable<System.DateTime> ResignationDate, System.Nullable<bool> Hirable, string ResignationComment, System.Nullable<byte> BankCode, string BankAccountNumber, string MedicalId, System.Nullable<byte> Active, System.Nullable<byte> GuestCode, System.Nullable<int> CityCode, string EngFullAddress, string ArabicFullAddress, string OldFullAddress, string Area, string Police_Station, string EngArea, string EngPolice_Station, System.Nullable<double> Minimum12, System.Nullable<double> FixedServeCharge, string MotherName, string Telephone, string Mobile, string EMail, System.Nullable<double> CurrPercent, System.Nullable<bool> Hidden, System.Nullable<bool> Transfer, System.Nullable<byte> VacationCalcCode, System.Nullable<double> DayRate, System.Nullable<double> WorkHoures, string AccountCode, string CostCenter, string AccountHours, System.Nullable<double> OldSalary, string RoomNumber, System.Nullable<bool> RetestMedical, System.Nullable<double> Liveinsurance, System.Nullable<double> BasicSalary, System.Nullable<double> AutoGrossUpTo, System.Nullable<double> ServiceFixedFactor, System.Nullable<double> Cola, System.Nullable<double> Otherallowance, System.Nullable<bool> StopPayment, System.Nullable<bool> NotApplicableToHolidayAllowance, System.Nullable<bool> TaskForce, System.Nullable<double> ExSalary, System.Nullable<byte> Security, System.Nullable<bool> ColleagueBox, string StopSalaryReason, System.Nullable<bool> NotApplicableToTransportationAllowance, System.Nullable<bool> StopSalary, System.Nullable<System.DateTime> ResignationPostingDate, System.Nullable<bool> NoTaxAbsolution, System.Nullable<bool> NoTaxes, System.Nullable<bool> OutofattendanceMachine, System.Nullable<bool> NoGrossForTaxes, System.Nullable<bool> StopServiceCharge, System.Nullable<bool> NoGrossForinsurance, System.Nullable<bool> TaxsForNotResident, System.Nullable<int> PensionCode, System.Nullable<byte> GrossUpCode, System.Nullable<bool> StopPaymentThisMonthOnly, string SpecialID, System.Nullable<int> TimeRuleCode, System.Nullable<byte> EmployeeType, string BirthDateHijri, string ContractDateHijri, string ContractExpireDateHijri, string HiringDateHijri, string ProbationDateHijri, string ExperienceDateHijri, string LastWageHijri, string InsureDateHijri, string ResignationDateHijri, string ResignationPostingDateHijri, System.Nullable<int> TaxTypeCode, System.Nullable<int> HRStatusCode, System.Nullable<int> PayStatusCode, System.Nullable<bool> KeepHimActiveForOneMonth, System.Nullable<System.DateTime> PostingRecordDate, System.Nullable<double> LastMyoffsetBoll, System.Nullable<int> EmployeeGradeCode, System.Nullable<int> ProjectCode) {
            // EmployeeCode is a plain int and is the only argument with no null branch, so its
            // parameter is never set to DBNull here. A caller with no code must still pass some
            // integer, such as 0, and that number is what gets inserted.
            this.Adapter.InsertCommand.Parameters[0].Value = ((int)(EmployeeCode));
            // A string is sent as DBNull only when the reference is null. An empty string "" is
            // not null and is sent as an empty string, so a blank Name is stored differently from
            // a missing one.
            if ((Name == null)) {
                // DBNull.Value is the ADO.NET marker for a database NULL. A parameter whose Value
                // is a null reference is not the same as one holding DBNull.Value, which is why
                // the null case is converted explicitly.
                this.Adapter.InsertCommand.Parameters[1].Value = global::System.DBNull.Value;
            }
            else {
                // The cast to string does nothing to an argument already typed string. The value
                // is stored as is, and this method does not trim it or check its length.
                this.Adapter.InsertCommand.Parameters[1].Value = ((string)(Name));
            }
            // Arabic_Name follows the same rule as Name, at index 2. The two names are
            // independent, so passing only one leaves the other NULL rather than copying it
            // across.
            if ((Arabic_Name == null)) {
                this.Adapter.InsertCommand.Parameters[2].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[2].Value = ((string)(Arabic_Name));
            }
            // Nullable value types use HasValue instead of a null test. Sex = false has a value
            // and sends false, while an empty Sex sends DBNull, so false and unknown stay distinct
            // in the row.
            if ((Sex.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[3].Value = ((bool)(Sex.Value));
            }
            else {
                // For Nullable arguments the DBNull assignment sits in the else branch, the
                // reverse of the string blocks, but the outcome is the same: an absent value
                // becomes SQL NULL.
                this.Adapter.InsertCommand.Parameters[3].Value = global::System.DBNull.Value;
            }
            // DateTime.MinValue or default(DateTime) still has a value and is sent as that date.
            // Only a Nullable with no value produces DBNull.
            if ((BirthDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[4].Value = ((System.DateTime)(BirthDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[4].Value = global::System.DBNull.Value;
            }
            // BirthCityCode is an int?, so any 32-bit integer, including 0 or a negative number,
            // passes through unchanged. No range check happens here.
            if ((BirthCityCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[5].Value = ((int)(BirthCityCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[5].Value = global::System.DBNull.Value;
            }
            // BirthDestination and BirthDestinationArabic, at indices 6 and 7, are separate
            // arguments with no fallback between them. Each is NULL only when its own reference is
            // null.
            if ((BirthDestination == null)) {
                this.Adapter.InsertCommand.Parameters[6].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[6].Value = ((string)(BirthDestination));
            }
            if ((BirthDestinationArabic == null)) {
                this.Adapter.InsertCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[7].Value = ((string)(BirthDestinationArabic));
            }
            // Nullable<byte> arguments such as LocationCode limit values to 0 through 255 at
            // compile time. A caller converting a larger int with an unchecked cast gets it
            // wrapped before this method sees it, so 300 becomes 44.
            if ((LocationCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[8].Value = ((byte)(LocationCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[8].Value = global::System.DBNull.Value;
            }
            // The codes at indices 9 to 12 (DivisionCode, DepartmentCode, SectionCode,
            // PositionCode) are strings, not numbers. Leading zeros, as in "007", are kept exactly
            // as passed.
            if ((DivisionCode == null)) {
                this.Adapter.InsertCommand.Parameters[9].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[9].Value = ((string)(DivisionCode));
            }
            if ((DepartmentCode == null)) {
                this.Adapter.InsertCommand.Parameters[10].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[10].Value = ((string)(DepartmentCode));
            }
            if ((SectionCode == null)) {
                this.Adapter.InsertCommand.Parameters[11].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[11].Value = ((string)(SectionCode));
            }
            if ((PositionCode == null)) {
                this.Adapter.InsertCommand.Parameters[12].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[12].Value = ((string)(PositionCode));
            }
            if ((LevelCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[13].Value = ((byte)(LevelCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[13].Value = global::System.DBNull.Value;
            }
            // LokerNumber is carried as a double?. It is not rounded or checked for a fraction
            // here, so 12.5 would be sent as 12.5.
            if ((LokerNumber.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[14].Value = ((double)(LokerNumber.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[14].Value = global::System.DBNull.Value;
            }
            if ((IDTypeCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[15].Value = ((byte)(IDTypeCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[15].Value = global::System.DBNull.Value;
            }
            if ((IdIssueFrom == null)) {
                this.Adapter.InsertCommand.Parameters[16].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[16].Value = ((string)(IdIssueFrom));
            }
            if ((IdIssueFromArabic == null)) {
                this.Adapter.InsertCommand.Parameters[17].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[17].Value = ((string)(IdIssueFromArabic));
            }
            // IdNumber is a string, so an identifier with letters, or one too long for a numeric
            // type, is kept whole at index 18.
            if ((IdNumber == null)) {
                this.Adapter.InsertCommand.Parameters[18].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[18].Value = ((string)(IdNumber));
            }
            if ((IDpolice_station == null)) {
                this.Adapter.InsertCommand.Parameters[19].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[19].Value = ((string)(IDpolice_station));
            }
            if ((IdCityCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[20].Value = ((int)(IdCityCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[20].Value = global::System.DBNull.Value;
            }
            // IdIssueDate and IdExpireDate, at indices 21 and 22, are set independently. This
            // method does not check that the expiry comes after the issue date, so any pair is
            // sent as given.
            if ((IdIssueDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[21].Value = ((System.DateTime)(IdIssueDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[21].Value = global::System.DBNull.Value;
            }
            if ((IdExpireDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[22].Value = ((System.DateTime)(IdExpireDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[22].Value = global::System.DBNull.Value;
            }
            if ((Blood == null)) {
                this.Adapter.InsertCommand.Parameters[23].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[23].Value = ((string)(Blood));
            }
            // As a byte, Children_Number cannot be negative or exceed 255. A count of 0 is a real
            // value and is stored as 0, not NULL.
            if ((Children_Number.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[24].Value = ((byte)(Children_Number.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[24].Value = global::System.DBNull.Value;
            }
            if ((ContractCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[25].Value = ((byte)(ContractCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[25].Value = global::System.DBNull.Value;
            }
            // The date arguments at indices 26 to 33 are each written on their own. No ordering
            // between them is enforced here; for example, a ContractExpireDate earlier than
            // ContractDate is still sent.
            if ((HiringDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[26].Value = ((System.DateTime)(HiringDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[26].Value = global::System.DBNull.Value;
            }
            if ((ContractDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[27].Value = ((System.DateTime)(ContractDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[27].Value = global::System.DBNull.Value;
            }
            if ((ContractExpireDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[28].Value = ((System.DateTime)(ContractExpireDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[28].Value = global::System.DBNull.Value;
            }
            if ((ProbationDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[29].Value = ((System.DateTime)(ProbationDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[29].Value = global::System.DBNull.Value;
            }
            if ((ExperienceDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[30].Value = ((System.DateTime)(ExperienceDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[30].Value = global::System.DBNull.Value;
            }
            if ((NextWageReviewDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[31].Value = ((System.DateTime)(NextWageReviewDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[31].Value = global::System.DBNull.Value;
            }
            // LastWage is typed DateTime?, so index 32 receives a point in time rather than an
            // amount, handled exactly like the other dates.
            if ((LastWage.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[32].Value = ((System.DateTime)(LastWage.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[32].Value = global::System.DBNull.Value;
            }
            if ((ChainDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[33].Value = ((System.DateTime)(ChainDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[33].Value = global::System.DBNull.Value;
            }
            if ((InsuranceCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[34].Value = ((byte)(InsuranceCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[34].Value = global::System.DBNull.Value;
            }
            // InsuranceNumber is a double?. Integers above 2^53 (9,007,199,254,740,992) cannot all
            // be held exactly in a double, so index 35 receives whatever double the caller
            // produced.
            if ((InsuranceNumber.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[35].Value = ((double)(InsuranceNumber.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[35].Value = global::System.DBNull.Value;
            }
            if ((ReligionCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[36].Value = ((byte)(ReligionCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[36].Value = global::System.DBNull.Value;
            }
            if ((NationalityCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[37].Value = ((byte)(NationalityCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[37].Value = global::System.DBNull.Value;
            }
            // TotalSalary and the other double amounts pass through without rounding. A figure
            // computed as 0.1 + 0.2 arrives as 0.30000000000000004 rather than 0.3.
            if ((TotalSalary.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[38].Value = ((double)(TotalSalary.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[38].Value = global::System.DBNull.Value;
            }
            if ((MaritalCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[39].Value = ((byte)(MaritalCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[39].Value = global::System.DBNull.Value;
            }
            if ((RestaurantCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[40].Value = ((byte)(RestaurantCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[40].Value = global::System.DBNull.Value;
            }
            if ((GeneralTypeCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[41].Value = ((byte)(GeneralTypeCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[41].Value = global::System.DBNull.Value;
            }
            if ((CurrencyCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[42].Value = ((byte)(CurrencyCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[42].Value = global::System.DBNull.Value;
            }
            if ((TempValue.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[43].Value = ((double)(TempValue.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[43].Value = global::System.DBNull.Value;
            }
            if ((SickOld.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[44].Value = ((double)(SickOld.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[44].Value = global::System.DBNull.Value;
            }
            if ((New.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[45].Value = ((bool)(New.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[45].Value = global::System.DBNull.Value;
            }
            // The resignation arguments (ResignationCode 46, ResignationDate 47, Hirable 48,
            // ResignationComment 49) are filled without regard to one another. Passing a
            // ResignationDate with an empty ResignationCode inserts a date next to a NULL code.
            if ((ResignationCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[46].Value = ((byte)(ResignationCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[46].Value = global::System.DBNull.Value;
            }
            if ((ResignationDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[47].Value = ((System.DateTime)(ResignationDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[47].Value = global::System.DBNull.Value;
            }
            if ((Hirable.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[48].Value = ((bool)(Hirable.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[48].Value = global::System.DBNull.Value;
            }
            if ((ResignationComment == null)) {
                this.Adapter.InsertCommand.Parameters[49].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[49].Value = ((string)(ResignationComment));
            }
            if ((BankCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[50].Value = ((byte)(BankCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[50].Value = global::System.DBNull.Value;
            }
            if ((BankAccountNumber == null)) {
                this.Adapter.InsertCommand.Parameters[51].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[51].Value = ((string)(BankAccountNumber));
            }
            if ((MedicalId == null)) {
                this.Adapter.InsertCommand.Parameters[52].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[52].Value = ((string)(MedicalId));
            }
            // Active is a byte?, not a bool?, so it can hold values other than 0 and 1. Whatever
            // number is passed, such as 2, goes to index 53 unchanged.
            if ((Active.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[53].Value = ((byte)(Active.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[53].Value = global::System.DBNull.Value;
            }
            if ((GuestCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[54].Value = ((byte)(GuestCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[54].Value = global::System.DBNull.Value;
            }
            // CityCode goes to index 55, and the address strings at indices 56 to 62 follow it.
            // Each address string is optional on its own, and none is derived from CityCode here.
            if ((CityCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[55].Value = ((int)(CityCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[55].Value = global::System.DBNull.Value;
            }
            if ((EngFullAddress == null)) {
                this.Adapter.InsertCommand.Parameters[56].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[56].Value = ((string)(EngFullAddress));
            }
            if ((ArabicFullAddress == null)) {
                this.Adapter.InsertCommand.Parameters[57].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[57].Value = ((string)(ArabicFullAddress));
            }
            if ((OldFullAddress == null)) {
                this.Adapter.InsertCommand.Parameters[58].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[58].Value = ((string)(OldFullAddress));
            }
            if ((Area == null)) {
                this.Adapter.InsertCommand.Parameters[59].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[59].Value = ((string)(Area));
            }
            if ((Police_Station == null)) {
                this.Adapter.InsertCommand.Parameters[60].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[60].Value = ((string)(Police_Station));
            }
            if ((EngArea == null)) {
                this.Adapter.InsertCommand.Parameters[61].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[61].Value = ((string)(EngArea));
            }
            if ((EngPolice_Station == null)) {
                this.Adapter.InsertCommand.Parameters[62].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[62].Value = ((string)(EngPolice_Station));
            }
            // Minimum12 and FixedServeCharge, at indices 63 and 64, are doubles that pass through
            // unchanged. A negative amount is not rejected here.
            if ((Minimum12.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[63].Value = ((double)(Minimum12.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[63].Value = global::System.DBNull.Value;
            }
            if ((FixedServeCharge.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[64].Value = ((double)(FixedServeCharge.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[64].Value = global::System.DBNull.Value;
            }
            // The contact strings at indices 65 to 68 are stored as given. EMail, Telephone and
            // Mobile are not checked for format, so any non-null text, even whitespace, reaches
            // the command.
            if ((MotherName == null)) {
                this.Adapter.InsertCommand.Parameters[65].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[65].Value = ((string)(MotherName));
            }
            if ((Telephone == null)) {
                this.Adapter.InsertCommand.Parameters[66].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[66].Value = ((string)(Telephone));
            }
            if ((Mobile == null)) {
                this.Adapter.InsertCommand.Parameters[67].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[67].Value = ((string)(Mobile));
            }
            if ((EMail == null)) {
                this.Adapter.InsertCommand.Parameters[68].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[68].Value = ((string)(EMail));
            }
            // CurrPercent is not scaled. Whether the caller passes 15 or 0.15, that exact double
            // is what index 69 receives.
            if ((CurrPercent.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[69].Value = ((double)(CurrPercent.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[69].Value = global::System.DBNull.Value;
            }
            if ((Hidden.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[70].Value = ((bool)(Hidden.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[70].Value = global::System.DBNull.Value;
            }
            if ((Transfer.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[71].Value = ((bool)(Transfer.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[71].Value = global::System.DBNull.Value;
            }
            if ((VacationCalcCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[72].Value = ((byte)(VacationCalcCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[72].Value = global::System.DBNull.Value;
            }
            // DayRate and WorkHoures are stored independently. Nothing here derives one from the
            // other or from BasicSalary.
            if ((DayRate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[73].Value = ((double)(DayRate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[73].Value = global::System.DBNull.Value;
            }
            if ((WorkHoures.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[74].Value = ((double)(WorkHoures.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[74].Value = global::System.DBNull.Value;
            }
            // AccountCode, CostCenter and AccountHours, at indices 75 to 77, are strings.
            // AccountHours therefore holds text, while WorkHoures at index 74 is numeric.
            if ((AccountCode == null)) {
                this.Adapter.InsertCommand.Parameters[75].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[75].Value = ((string)(AccountCode));
            }
            if ((CostCenter == null)) {
                this.Adapter.InsertCommand.Parameters[76].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[76].Value = ((string)(CostCenter));
            }
            if ((AccountHours == null)) {
                this.Adapter.InsertCommand.Parameters[77].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[77].Value = ((string)(AccountHours));
            }
            if ((OldSalary.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[78].Value = ((double)(OldSalary.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[78].Value = global::System.DBNull.Value;
            }
            if ((RoomNumber == null)) {
                this.Adapter.InsertCommand.Parameters[79].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[79].Value = ((string)(RoomNumber));
            }
            if ((RetestMedical.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[80].Value = ((bool)(RetestMedical.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[80].Value = global::System.DBNull.Value;
            }
            if ((Liveinsurance.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[81].Value = ((double)(Liveinsurance.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[81].Value = global::System.DBNull.Value;
            }
            // BasicSalary, Cola and Otherallowance (indices 82, 85, 86) are separate from
            // TotalSalary at index 38. The total is not recomputed from them, so the row holds
            // whatever total the caller passed, even one that differs from their sum.
            if ((BasicSalary.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[82].Value = ((double)(BasicSalary.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[82].Value = global::System.DBNull.Value;
            }
            if ((AutoGrossUpTo.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[83].Value = ((double)(AutoGrossUpTo.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[83].Value = global::System.DBNull.Value;
            }
            if ((ServiceFixedFactor.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[84].Value = ((double)(ServiceFixedFactor.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[84].Value = global::System.DBNull.Value;
            }
            if ((Cola.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[85].Value = ((double)(Cola.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[85].Value = global::System.DBNull.Value;
            }
            if ((Otherallowance.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[86].Value = ((double)(Otherallowance.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[86].Value = global::System.DBNull.Value;
            }
            // StopPayment (87), StopSalary (95) and StopPaymentThisMonthOnly (106) are separate
            // bool? flags. This method sets each as passed and does not make one imply another.
            if ((StopPayment.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[87].Value = ((bool)(StopPayment.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[87].Value = global::System.DBNull.Value;
            }
            if ((NotApplicableToHolidayAllowance.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[88].Value = ((bool)(NotApplicableToHolidayAllowance.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[88].Value = global::System.DBNull.Value;
            }
            if ((TaskForce.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[89].Value = ((bool)(TaskForce.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[89].Value = global::System.DBNull.Value;
            }
            if ((ExSalary.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[90].Value = ((double)(ExSalary.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[90].Value = global::System.DBNull.Value;
            }
            if ((Security.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[91].Value = ((byte)(Security.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[91].Value = global::System.DBNull.Value;
            }
            if ((ColleagueBox.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[92].Value = ((bool)(ColleagueBox.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[92].Value = global::System.DBNull.Value;
            }
            // StopSalaryReason is accepted even when StopSalary is false or empty. The text and
            // the flag are not tied together here.
            if ((StopSalaryReason == null)) {
                this.Adapter.InsertCommand.Parameters[93].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[93].Value = ((string)(StopSalaryReason));
            }
            if ((NotApplicableToTransportationAllowance.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[94].Value = ((bool)(NotApplicableToTransportationAllowance.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[94].Value = global::System.DBNull.Value;
            }
            if ((StopSalary.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[95].Value = ((bool)(StopSalary.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[95].Value = global::System.DBNull.Value;
            }
            if ((ResignationPostingDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[96].Value = ((System.DateTime)(ResignationPostingDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[96].Value = global::System.DBNull.Value;
            }
            // The flags at indices 97 to 103 are each three-state: true, false, or DBNull when the
            // Nullable is empty. Code that reads the row back has to handle NULL as well as the
            // two boolean values.
            if ((NoTaxAbsolution.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[97].Value = ((bool)(NoTaxAbsolution.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[97].Value = global::System.DBNull.Value;
            }
            if ((NoTaxes.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[98].Value = ((bool)(NoTaxes.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[98].Value = global::System.DBNull.Value;
            }
            if ((OutofattendanceMachine.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[99].Value = ((bool)(OutofattendanceMachine.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[99].Value = global::System.DBNull.Value;
            }
            if ((NoGrossForTaxes.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[100].Value = ((bool)(NoGrossForTaxes.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[100].Value = global::System.DBNull.Value;
            }
            if ((StopServiceCharge.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[101].Value = ((bool)(StopServiceCharge.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[101].Value = global::System.DBNull.Value;
            }
            if ((NoGrossForinsurance.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[102].Value = ((bool)(NoGrossForinsurance.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[102].Value = global::System.DBNull.Value;
            }
            if ((TaxsForNotResident.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[103].Value = ((bool)(TaxsForNotResident.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[103].Value = global::System.DBNull.Value;
            }
            // PensionCode is an int? while GrossUpCode is a byte?, so a pension code above 255
            // fits but a gross-up code does not. Each argument's type sets its range before any
            // value reaches the command.
            if ((PensionCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[104].Value = ((int)(PensionCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[104].Value = global::System.DBNull.Value;
            }
            if ((GrossUpCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[105].Value = ((byte)(GrossUpCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[105].Value = global::System.DBNull.Value;
            }
            if ((StopPaymentThisMonthOnly.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[106].Value = ((bool)(StopPaymentThisMonthOnly.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[106].Value = global::System.DBNull.Value;
            }
            if ((SpecialID == null)) {
                this.Adapter.InsertCommand.Parameters[107].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[107].Value = ((string)(SpecialID));
            }
            if ((TimeRuleCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[108].Value = ((int)(TimeRuleCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[108].Value = global::System.DBNull.Value;
            }
            if ((EmployeeType.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[109].Value = ((byte)(EmployeeType.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[109].Value = global::System.DBNull.Value;
            }
            // The Hijri fields at indices 110 to 119 are plain strings, not DateTime values. No
            // parsing, calendar conversion or comparison with the matching DateTime argument
            // happens here, so BirthDateHijri and BirthDate can disagree.
            if ((BirthDateHijri == null)) {
                this.Adapter.InsertCommand.Parameters[110].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[110].Value = ((string)(BirthDateHijri));
            }
            if ((ContractDateHijri == null)) {
                this.Adapter.InsertCommand.Parameters[111].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[111].Value = ((string)(ContractDateHijri));
            }
            if ((ContractExpireDateHijri == null)) {
                this.Adapter.InsertCommand.Parameters[112].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[112].Value = ((string)(ContractExpireDateHijri));
            }
            if ((HiringDateHijri == null)) {
                this.Adapter.InsertCommand.Parameters[113].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[113].Value = ((string)(HiringDateHijri));
            }
            if ((ProbationDateHijri == null)) {
                this.Adapter.InsertCommand.Parameters[114].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[114].Value = ((string)(ProbationDateHijri));
            }
            if ((ExperienceDateHijri == null)) {
                this.Adapter.InsertCommand.Parameters[115].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[115].Value = ((string)(ExperienceDateHijri));
            }
            if ((LastWageHijri == null)) {
                this.Adapter.InsertCommand.Parameters[116].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[116].Value = ((string)(LastWageHijri));
            }
            if ((InsureDateHijri == null)) {
                this.Adapter.InsertCommand.Parameters[117].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[117].Value = ((string)(InsureDateHijri));
            }
            if ((ResignationDateHijri == null)) {
                this.Adapter.InsertCommand.Parameters[118].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[118].Value = ((string)(ResignationDateHijri));
            }
            if ((ResignationPostingDateHijri == null)) {
                this.Adapter.InsertCommand.Parameters[119].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[119].Value = ((string)(ResignationPostingDateHijri));
            }
            // TaxTypeCode, HRStatusCode and PayStatusCode, at indices 120 to 122, are int? codes
            // passed through with no lookup or range check.
            if ((TaxTypeCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[120].Value = ((int)(TaxTypeCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[120].Value = global::System.DBNull.Value;
            }
            if ((HRStatusCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[121].Value = ((int)(HRStatusCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[121].Value = global::System.DBNull.Value;
            }
            if ((PayStatusCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[122].Value = ((int)(PayStatusCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[122].Value = global::System.DBNull.Value;
            }
            // KeepHimActiveForOneMonth is only stored, at index 123. This method applies no time
            // limit and does not change Active because of it.
            if ((KeepHimActiveForOneMonth.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[123].Value = ((bool)(KeepHimActiveForOneMonth.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[123].Value = global::System.DBNull.Value;
            }
            // PostingRecordDate comes from the caller, not from the clock. An empty value inserts
            // NULL rather than the current time.
            if ((PostingRecordDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[124].Value = ((System.DateTime)(PostingRecordDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[124].Value = global::System.DBNull.Value;
            }
            if ((LastMyoffsetBoll.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[125].Value = ((double)(LastMyoffsetBoll.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[125].Value = global::System.DBNull.Value;
            }
            if ((EmployeeGradeCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[126].Value = ((int)(EmployeeGradeCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[126].Value = global::System.DBNull.Value;
            }
            // ProjectCode fills index 127, the last of the 128 parameters. Once this block runs,
            // every parameter from 0 to 127 has been overwritten on this call, so none of them
            // keeps a value from an earlier Insert.
            if ((ProjectCode.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[127].Value = ((int)(ProjectCode.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[127].Value = global::System.DBNull.Value;
            }
            // The state is captured before any Open call so that the finally block can later tell
            // whether the connection was closed when Insert began.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.InsertCommand.Connection.State;
            // ConnectionState is a flags enum, so the test masks for the Open bit instead of
            // comparing for equality. A state of Open combined with Executing or Fetching still
            // counts as open and skips Open(). Closed, which is 0, masked with Open gives 0 and
            // triggers Open().
            if (((this.Adapter.InsertCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                // Open() sits outside the try block. If opening throws, the finally never runs and
                // no Close is attempted on a connection that never opened. The exception reaches
                // the caller after all parameters have already been set.
                this.Adapter.InsertCommand.Connection.Open();
            }
            int returnValue;
            try {
                // ExecuteNonQuery runs the insert and returns the number of rows the provider
                // reports as affected, which Insert hands back unchanged. A caller can compare it
                // with the count it expects.
                returnValue = this.Adapter.InsertCommand.ExecuteNonQuery();
            }
            finally {
                // Only an exactly Closed prior state leads to Close(). A connection the caller
                // opened beforehand stays open for further use. A prior state such as Broken leads
                // to Open() above but not to Close() here.
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    // Closing inside finally restores the caller's closed connection even when
                    // ExecuteNonQuery throws, for example on a constraint violation reported by
                    // the database. The exception still propagates after the close.
                    this.Adapter.InsertCommand.Connection.Close();
                }
            }
            // returnValue is assigned only inside the try block. If ExecuteNonQuery throws,
            // control leaves through finally and this return is never reached, so no default count
            // is returned on failure.
            return returnValue;
        }
    }
}
#pragma warning restore 1591
