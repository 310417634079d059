namespace Models.NotificationService.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class NotificationFieldsRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal NotificationFieldsRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.NotificationService.Resources.NotificationFieldsRes", typeof(NotificationFieldsRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Birth date.
        /// </summary>
        public static string BirthDate {
            get {
                return ResourceManager.GetString("BirthDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Close date.
        /// </summary>
        public static string CloseDate {
            get {
                return ResourceManager.GetString("CloseDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Contract expire date.
        /// </summary>
        public static string ContractExpireDate {
            get {
                return ResourceManager.GetString("ContractExpireDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Department name.
        /// </summary>
        public static string DepartmentName {
            get {
                return ResourceManager.GetString("DepartmentName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Department name (Arabic).
        /// </summary>
        public static string DepartmentNameAr {
            get {
                return ResourceManager.GetString("DepartmentNameAr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Direct manager name.
        /// </summary>
        public static string DirectManagerName {
            get {
                return ResourceManager.GetString("DirectManagerName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Direct manager name (Arabic).
        /// </summary>
        public static string DirectManagerNameAr {
            get {
                return ResourceManager.GetString("DirectManagerNameAr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Employee name (Arabic).
        /// </summary>
        public static string EmployeeArabicName {
            get {
                return ResourceManager.GetString("EmployeeArabicName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Employee code.
        /// </summary>
        public static string EmployeeCode {
            get {
                return ResourceManager.GetString("EmployeeCode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Employee name.
        /// </summary>
        public static string EmployeeName {
            get {
                return ResourceManager.GetString("EmployeeName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Employees hired.
        /// </summary>
        public static string EmployeesList {
            get {
                return ResourceManager.GetString("EmployeesList", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Event date.
        /// </summary>
        public static string EventDate {
            get {
                return ResourceManager.GetString("EventDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Expire date.
        /// </summary>
        public static string ExpireDate {
            get {
                return ResourceManager.GetString("ExpireDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Hiring date.
        /// </summary>
        public static string HiringDate {
            get {
                return ResourceManager.GetString("HiringDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Minutes.
        /// </summary>
        public static string MinutesCount {
            get {
                return ResourceManager.GetString("MinutesCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Missing sign date.
        /// </summary>
        public static string MissingSignDate {
            get {
                return ResourceManager.GetString("MissingSignDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Month.
        /// </summary>
        public static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Month name (Arabic).
        /// </summary>
        public static string MonthNameArabic {
            get {
                return ResourceManager.GetString("MonthNameArabic", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Month name (English).
        /// </summary>
        public static string MonthNameEnglish {
            get {
                return ResourceManager.GetString("MonthNameEnglish", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New level.
        /// </summary>
        public static string NewLevel {
            get {
                return ResourceManager.GetString("NewLevel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New location.
        /// </summary>
        public static string NewLocation {
            get {
                return ResourceManager.GetString("NewLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New position.
        /// </summary>
        public static string NewPosition {
            get {
                return ResourceManager.GetString("NewPosition", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New salary.
        /// </summary>
        public static string NewSalary {
            get {
                return ResourceManager.GetString("NewSalary", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New section.
        /// </summary>
        public static string NewSection {
            get {
                return ResourceManager.GetString("NewSection", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Old level.
        /// </summary>
        public static string OldLevel {
            get {
                return ResourceManager.GetString("OldLevel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Old location.
        /// </summary>
        public static string OldLocation {
            get {
                return ResourceManager.GetString("OldLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Old position.
        /// </summary>
        public static string OldPosition {
            get {
                return ResourceManager.GetString("OldPosition", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Old salary.
        /// </summary>
        public static string OldSalary {
            get {
                return ResourceManager.GetString("OldSalary", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Old section.
        /// </summary>
        public static string OldSection {
            get {
                return ResourceManager.GetString("OldSection", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Year.
        /// </summary>
        public static string PYear {
            get {
                return ResourceManager.GetString("PYear", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Period.
        /// </summary>
        public static string Period {
            get {
                return ResourceManager.GetString("Period", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Permission type.
        /// </summary>
        public static string PermissionType {
            get {
                return ResourceManager.GetString("PermissionType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Probation period date.
        /// </summary>
        public static string ProbationPeriodDate {
            get {
                return ResourceManager.GetString("ProbationPeriodDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Promotion date.
        /// </summary>
        public static string PromotionDate {
            get {
                return ResourceManager.GetString("PromotionDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resignation date.
        /// </summary>
        public static string ResignationDate {
            get {
                return ResourceManager.GetString("ResignationDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resignation reason.
        /// </summary>
        public static string ResignationName {
            get {
                return ResourceManager.GetString("ResignationName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resignation reason (Arabic).
        /// </summary>
        public static string ResignationNameAr {
            get {
                return ResourceManager.GetString("ResignationNameAr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retirement date.
        /// </summary>
        public static string RetirementDate {
            get {
                return ResourceManager.GetString("RetirementDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Salary month.
        /// </summary>
        public static string SalaryDueMonth {
            get {
                return ResourceManager.GetString("SalaryDueMonth", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Section name.
        /// </summary>
        public static string SectionName {
            get {
                return ResourceManager.GetString("SectionName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Section name (Arabic).
        /// </summary>
        public static string SectionNameAr {
            get {
                return ResourceManager.GetString("SectionNameAr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Short name.
        /// </summary>
        public static string ShortName {
            get {
                return ResourceManager.GetString("ShortName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Short name (Arabic).
        /// </summary>
        public static string ShortNameAr {
            get {
                return ResourceManager.GetString("ShortNameAr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Vacation balance.
        /// </summary>
        public static string VacationBalance {
            get {
                return ResourceManager.GetString("VacationBalance", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Vacation balance month.
        /// </summary>
        public static string VactionDueMonth {
            get {
                return ResourceManager.GetString("VactionDueMonth", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Year.
        /// </summary>
        public static string Year {
            get {
                return ResourceManager.GetString("Year", resourceCulture);
            }
        }
    }
}
