namespace Models.Common.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class VotingCandidateRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal VotingCandidateRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.Common.Resources.VotingCandidateRes", typeof(VotingCandidateRes).Assembly);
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
        ///   Looks up a localized string similar to Duplicate vote setting.
        /// </summary>
        public static string MsgDuplicateVoteSetting {
            get {
                return ResourceManager.GetString("MsgDuplicateVoteSetting", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to Max count candidates for section.
        /// </summary>
        public static string MsgMaxCountCandidatesForSection {
            get {
                return ResourceManager.GetString("MsgMaxCountCandidatesForSection", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to This employee have candidacy this month.
        /// </summary>
        public static string ThisEmployeeHaveCandidacyThisMonth {
            get {
                return ResourceManager.GetString("ThisEmployeeHaveCandidacyThisMonth", resourceCulture);
            }
        }        
        /// <summary>
        ///   Looks up a localized string similar to This month have vote setting.
        /// </summary>
        public static string ThisMonthHaveVoteSetting {
            get {
                return ResourceManager.GetString("ThisMonthHaveVoteSetting", resourceCulture);
            }
        }
    }
}
