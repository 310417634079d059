namespace Models.WorkFlow.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class TrackRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TrackRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.WorkFlow.Resources.TrackRes", typeof(TrackRes).Assembly);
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
        ///   Looks up a localized string similar to Max days count should be more than or equal min days count.
        /// </summary>
        public static string MaxDaysCountShouldBeMoreThanOrEqualMinDaysCount {
            get {
                return ResourceManager.GetString("MaxDaysCountShouldBeMoreThanOrEqualMinDaysCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cant add direct manager to hire candidate request track.
        /// </summary>
        public static string MsgCantAddDirectManagerToHireCandidateRequestTrack {
            get {
                return ResourceManager.GetString("MsgCantAddDirectManagerToHireCandidateRequestTrack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check bridge track.
        /// </summary>
        public static string MsgCheckBridgeTrack {
            get {
                return ResourceManager.GetString("MsgCheckBridgeTrack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check default track.
        /// </summary>
        public static string MsgCheckDefaultTrack {
            get {
                return ResourceManager.GetString("MsgCheckDefaultTrack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check track options.
        /// </summary>
        public static string MsgCheckTrackOptions {
            get {
                return ResourceManager.GetString("MsgCheckTrackOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exist track allow skip penalty req.
        /// </summary>
        public static string MsgExistTrackAllowSkipPenaltyReq {
            get {
                return ResourceManager.GetString("MsgExistTrackAllowSkipPenaltyReq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Track related to employees.
        /// </summary>
        public static string MsgTrackRelatedToEmployees {
            get {
                return ResourceManager.GetString("MsgTrackRelatedToEmployees", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save copy success.
        /// </summary>
        public static string SaveCopySuccess {
            get {
                return ResourceManager.GetString("SaveCopySuccess", resourceCulture);
            }
        }
    }
}
