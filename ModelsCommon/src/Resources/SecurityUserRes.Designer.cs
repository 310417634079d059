namespace Models.Common.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SecurityUserRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SecurityUserRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.Common.Resources.SecurityUserRes", typeof(SecurityUserRes).Assembly);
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
        ///   Looks up a localized string similar to Arabic name exceeded max length.
        /// </summary>
        public static string Arabic_NameExceededMaxLength {
            get {
                return ResourceManager.GetString("Arabic_NameExceededMaxLength", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Arabic name label.
        /// </summary>
        public static string Arabic_NameLabel {
            get {
                return ResourceManager.GetString("Arabic_NameLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Arabic name required.
        /// </summary>
        public static string Arabic_NameRequired {
            get {
                return ResourceManager.GetString("Arabic_NameRequired", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Employee already exist.
        /// </summary>
        public static string EmployeeAlreadyExist {
            get {
                return ResourceManager.GetString("EmployeeAlreadyExist", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Failed to send random password to employees msg.
        /// </summary>
        public static string FailedToSendRandomPasswordToEmployeesMsg {
            get {
                return ResourceManager.GetString("FailedToSendRandomPasswordToEmployeesMsg", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Failed to send reset email.
        /// </summary>
        public static string FailedToSendResetEmail {
            get {
                return ResourceManager.GetString("FailedToSendResetEmail", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Logged in password changed.
        /// </summary>
        public static string LoggedInPasswordChanged {
            get {
                return ResourceManager.GetString("LoggedInPasswordChanged", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Ms en lang.
        /// </summary>
        public static string MsEnLang {
            get {
                return ResourceManager.GetString("MsEnLang", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Ar lang.
        /// </summary>
        public static string MsgArLang {
            get {
                return ResourceManager.GetString("MsgArLang", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Birth date not correct.
        /// </summary>
        public static string MsgBirthDateNotCorrect {
            get {
                return ResourceManager.GetString("MsgBirthDateNotCorrect", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Error in id.
        /// </summary>
        public static string MsgErrorInID {
            get {
                return ResourceManager.GetString("MsgErrorInID", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Hiring date not correct.
        /// </summary>
        public static string MsgHiringDateNotCorrect {
            get {
                return ResourceManager.GetString("MsgHiringDateNotCorrect", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Id number not correct.
        /// </summary>
        public static string MsgIdNumberNotCorrect {
            get {
                return ResourceManager.GetString("MsgIdNumberNotCorrect", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Passport number not correct.
        /// </summary>
        public static string MsgPassportNumberNotCorrect {
            get {
                return ResourceManager.GetString("MsgPassportNumberNotCorrect", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Password characters.
        /// </summary>
        public static string MsgPasswordCharacters {
            get {
                return ResourceManager.GetString("MsgPasswordCharacters", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Password count.
        /// </summary>
        public static string MsgPasswordCount {
            get {
                return ResourceManager.GetString("MsgPasswordCount", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Password number.
        /// </summary>
        public static string MsgPasswordNumber {
            get {
                return ResourceManager.GetString("MsgPasswordNumber", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Password symbols.
        /// </summary>
        public static string MsgPasswordSymbols {
            get {
                return ResourceManager.GetString("MsgPasswordSymbols", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Reset device id don.
        /// </summary>
        public static string MsgResetDeviceIdDon {
            get {
                return ResourceManager.GetString("MsgResetDeviceIdDon", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Reset password to default don.
        /// </summary>
        public static string MsgResetPasswordToDefaultDon {
            get {
                return ResourceManager.GetString("MsgResetPasswordToDefaultDon", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Security user related to other.
        /// </summary>
        public static string MsgSecurityUserRelatedToOther {
            get {
                return ResourceManager.GetString("MsgSecurityUserRelatedToOther", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to User not related to employee.
        /// </summary>
        public static string MsgUserNotRelatedToEmployee {
            get {
                return ResourceManager.GetString("MsgUserNotRelatedToEmployee", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Year of birth not correct.
        /// </summary>
        public static string MsgYearOfBirthNotCorrect {
            get {
                return ResourceManager.GetString("MsgYearOfBirthNotCorrect", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to You have exceeded number attempt allowed.
        /// </summary>
        public static string MsgYouHaveExceededNumberAttemptAllowed {
            get {
                return ResourceManager.GetString("MsgYouHaveExceededNumberAttemptAllowed", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to You reached max allowed active users.
        /// </summary>
        public static string MsgYouReachedMaxAllowedActiveUsers {
            get {
                return ResourceManager.GetString("MsgYouReachedMaxAllowedActiveUsers", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to You reached max allowed users.
        /// </summary>
        public static string MsgYouReachedMaxAllowedUsers {
            get {
                return ResourceManager.GetString("MsgYouReachedMaxAllowedUsers", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Name exceeded max length.
        /// </summary>
        public static string NameExceededMaxLength {
            get {
                return ResourceManager.GetString("NameExceededMaxLength", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Name label.
        /// </summary>
        public static string NameLabel {
            get {
                return ResourceManager.GetString("NameLabel", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Name required.
        /// </summary>
        public static string NameRequired {
            get {
                return ResourceManager.GetString("NameRequired", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Not authorized to set random password employees msg.
        /// </summary>
        public static string NotAuthorizedToSetRandomPasswordEmployeesMsg {
            get {
                return ResourceManager.GetString("NotAuthorizedToSetRandomPasswordEmployeesMsg", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Password not previously set.
        /// </summary>
        public static string PasswordNotPreviouslySet {
            get {
                return ResourceManager.GetString("PasswordNotPreviouslySet", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Password set for admin.
        /// </summary>
        public static string PasswordSetForAdmin {
            get {
                return ResourceManager.GetString("PasswordSetForAdmin", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Random password cannot for employees msg.
        /// </summary>
        public static string RandomPasswordCannotForEmployeesMsg {
            get {
                return ResourceManager.GetString("RandomPasswordCannotForEmployeesMsg", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Random password has not been sent previously.
        /// </summary>
        public static string RandomPasswordHasNotBeenSentPreviously {
            get {
                return ResourceManager.GetString("RandomPasswordHasNotBeenSentPreviously", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Random password is being sent to employees msg.
        /// </summary>
        public static string RandomPasswordIsBeingSentToEmployeesMsg {
            get {
                return ResourceManager.GetString("RandomPasswordIsBeingSentToEmployeesMsg", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to The password was sent randomly to the employees msg.
        /// </summary>
        public static string ThePasswordWasSentRandomlyToTheEmployeesMsg {
            get {
                return ResourceManager.GetString("ThePasswordWasSentRandomlyToTheEmployeesMsg", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to User name already exist.
        /// </summary>
        public static string UserNameAlreadyExist {
            get {
                return ResourceManager.GetString("UserNameAlreadyExist", resourceCulture);
            }
        }
    }
}
