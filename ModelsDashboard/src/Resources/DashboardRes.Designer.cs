namespace Models.Dashboard.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class DashboardRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DashboardRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.Dashboard.Resources.DashboardRes", typeof(DashboardRes).Assembly);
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
        ///   Looks up a localized string similar to Active.
        /// </summary>
        public static string MsgActive {
            get {
                return ResourceManager.GetString("MsgActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active employees.
        /// </summary>
        public static string MsgActiveEmployeesForSalary {
            get {
                return ResourceManager.GetString("MsgActiveEmployeesForSalary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attendance.
        /// </summary>
        public static string MsgAttandance {
            get {
                return ResourceManager.GetString("MsgAttandance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contract expiration.
        /// </summary>
        public static string MsgContractExpiration {
            get {
                return ResourceManager.GetString("MsgContractExpiration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Criminal investigation.
        /// </summary>
        public static string MsgCriminalInvestigation {
            get {
                return ResourceManager.GetString("MsgCriminalInvestigation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Driving license.
        /// </summary>
        public static string MsgDrivingLicense {
            get {
                return ResourceManager.GetString("MsgDrivingLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expired probation period.
        /// </summary>
        public static string MsgExpiredProbationPeriod {
            get {
                return ResourceManager.GetString("MsgExpiredProbationPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Health card.
        /// </summary>
        public static string MsgHealthCard {
            get {
                return ResourceManager.GetString("MsgHealthCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hired.
        /// </summary>
        public static string MsgHired {
            get {
                return ResourceManager.GetString("MsgHired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hired employees.
        /// </summary>
        public static string MsgHiredEmployeesForSalary {
            get {
                return ResourceManager.GetString("MsgHiredEmployeesForSalary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ID expiration.
        /// </summary>
        public static string MsgIdPersonalExpiration {
            get {
                return ResourceManager.GetString("MsgIdPersonalExpiration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Marine certificate.
        /// </summary>
        public static string MsgMarineCertificate {
            get {
                return ResourceManager.GetString("MsgMarineCertificate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Medical insurance.
        /// </summary>
        public static string MsgMedicalInsurance {
            get {
                return ResourceManager.GetString("MsgMedicalInsurance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Military certificate.
        /// </summary>
        public static string MsgMilitaryCertificate {
            get {
                return ResourceManager.GetString("MsgMilitaryCertificate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rescue certificate.
        /// </summary>
        public static string MsgRescueCertificate {
            get {
                return ResourceManager.GetString("MsgRescueCertificate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Residence expiration.
        /// </summary>
        public static string MsgResidenceExpiration {
            get {
                return ResourceManager.GetString("MsgResidenceExpiration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resignation.
        /// </summary>
        public static string MsgResignation {
            get {
                return ResourceManager.GetString("MsgResignation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resigned with salary adjustment.
        /// </summary>
        public static string MsgResignationWithAdjustment {
            get {
                return ResourceManager.GetString("MsgResignationWithAdjustment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resigned without salary adjustment.
        /// </summary>
        public static string MsgResignationWithOutAdjustment {
            get {
                return ResourceManager.GetString("MsgResignationWithOutAdjustment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retirement.
        /// </summary>
        public static string MsgRetirement {
            get {
                return ResourceManager.GetString("MsgRetirement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skill test certificate.
        /// </summary>
        public static string MsgSkillTestCertificate {
            get {
                return ResourceManager.GetString("MsgSkillTestCertificate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work permission.
        /// </summary>
        public static string MsgWorkPermissions {
            get {
                return ResourceManager.GetString("MsgWorkPermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee.
        /// </summary>
        public static string EmployeeLabel {
            get {
                return ResourceManager.GetString("EmployeeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manager.
        /// </summary>
        public static string ManagerLabel {
            get {
                return ResourceManager.GetString("ManagerLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accepted in jobs.
        /// </summary>
        public static string MsgAcceptedInJobs {
            get {
                return ResourceManager.GetString("MsgAcceptedInJobs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Departments.
        /// </summary>
        public static string MsgDepartments {
            get {
                return ResourceManager.GetString("MsgDepartments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Divisions.
        /// </summary>
        public static string MsgDivisions {
            get {
                return ResourceManager.GetString("MsgDivisions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expired.
        /// </summary>
        public static string MsgExpired {
            get {
                return ResourceManager.GetString("MsgExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Have offers in jobs.
        /// </summary>
        public static string MsgHaveOffersInJobs {
            get {
                return ResourceManager.GetString("MsgHaveOffersInJobs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hired in jobs.
        /// </summary>
        public static string MsgHiredInJobs {
            get {
                return ResourceManager.GetString("MsgHiredInJobs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Missed.
        /// </summary>
        public static string MsgMissed {
            get {
                return ResourceManager.GetString("MsgMissed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No action yet.
        /// </summary>
        public static string MsgNoActionYet {
            get {
                return ResourceManager.GetString("MsgNoActionYet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not have offers in jobs.
        /// </summary>
        public static string MsgNotHaveOffersInJobs {
            get {
                return ResourceManager.GetString("MsgNotHaveOffersInJobs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not hired in jobs.
        /// </summary>
        public static string MsgNotHiredInJobs {
            get {
                return ResourceManager.GetString("MsgNotHiredInJobs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Per for g.
        /// </summary>
        public static string MsgPerForG {
            get {
                return ResourceManager.GetString("MsgPerForG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Per for ng.
        /// </summary>
        public static string MsgPerForNG {
            get {
                return ResourceManager.GetString("MsgPerForNG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rejected in jobs.
        /// </summary>
        public static string MsgRejectedInJobs {
            get {
                return ResourceManager.GetString("MsgRejectedInJobs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sections.
        /// </summary>
        public static string MsgSections {
            get {
                return ResourceManager.GetString("MsgSections", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Killer question in jobs.
        /// </summary>
        public static string MsgkillerQuestionInJobs {
            get {
                return ResourceManager.GetString("MsgkillerQuestionInJobs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location.
        /// </summary>
        public static string Msglocation {
            get {
                return ResourceManager.GetString("Msglocation", resourceCulture);
            }
        }
    }
}
