namespace Models.Training.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CoursePlanRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CoursePlanRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.Training.Resources.CoursePlanRes", typeof(CoursePlanRes).Assembly);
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
        ///   Looks up a localized string similar to External trainer code.
        /// </summary>
        public static string ExternalTrainerCodeLabel {
            get {
                return ResourceManager.GetString("ExternalTrainerCodeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Internal trainer code.
        /// </summary>
        public static string InternalTrainerCodeLabel {
            get {
                return ResourceManager.GetString("InternalTrainerCodeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The grade {0} is outside 0 to the maximum {1} (employee {2})..
        /// </summary>
        public static string GradeEnteredGreaterMaximum {
            get {
                return ResourceManager.GetString("GradeEnteredGreaterMaximum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The registration for the course could not be cancelled..
        /// </summary>
        public static string FailedToCancelRegistrationForTheCourseMsg {
            get {
                return ResourceManager.GetString("FailedToCancelRegistrationForTheCourseMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The course plan is now on hold..
        /// </summary>
        public static string TheCourseStatusHasBeenChangedTheTrainingCourseplanisonHoldMsg {
            get {
                return ResourceManager.GetString("TheCourseStatusHasBeenChangedTheTrainingCourseplanisonHoldMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The course plan is now published..
        /// </summary>
        public static string TheCourseStatusofTheTrainingCourseplanHasBeenChangedtoPublishedMsg {
            get {
                return ResourceManager.GetString("TheCourseStatusofTheTrainingCourseplanHasBeenChangedtoPublishedMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The course plan is now closed..
        /// </summary>
        public static string TheCourseStatusofTheTrainingCourseplanHasBeenChangedtoClosedMsg {
            get {
                return ResourceManager.GetString("TheCourseStatusofTheTrainingCourseplanHasBeenChangedtoClosedMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The registration for the course has been cancelled..
        /// </summary>
        public static string RegistrationForTheCourseHasBeenCancelledMsg {
            get {
                return ResourceManager.GetString("RegistrationForTheCourseHasBeenCancelledMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The session must end after it starts..
        /// </summary>
        public static string AttendancelimitTimeMsg {
            get {
                return ResourceManager.GetString("AttendancelimitTimeMsg", resourceCulture);
            }
        }
    }
}
