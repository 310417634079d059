namespace Models.WorkFlow.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class OverTimeRequestRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal OverTimeRequestRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Models.WorkFlow.Resources.OverTimeRequestRes", typeof(OverTimeRequestRes).Assembly);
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
        ///   Looks up a localized string similar to Depend on attendance.
        /// </summary>
        public static string DependOnAttendanceLabel {
            get {
                return ResourceManager.GetString("DependOnAttendanceLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Depend on missionpermission.
        /// </summary>
        public static string DependOnMissionpermissionLabel {
            get {
                return ResourceManager.GetString("DependOnMissionpermissionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Depend on vacation time.
        /// </summary>
        public static string DependOnVacationTimeLabel {
            get {
                return ResourceManager.GetString("DependOnVacationTimeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is casual.
        /// </summary>
        public static string IsCasualLabel {
            get {
                return ResourceManager.GetString("IsCasualLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is hotel.
        /// </summary>
        public static string IsHotelLabel {
            get {
                return ResourceManager.GetString("IsHotelLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancelling the overtime request failed.
        /// </summary>
        public static string CancelOverTimeFailed {
            get {
                return ResourceManager.GetString("CancelOverTimeFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The employee has another overtime request at the same time.
        /// </summary>
        public static string MsgEmployeeHaveOverlappedRequestsTime {
            get {
                return ResourceManager.GetString("MsgEmployeeHaveOverlappedRequestsTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The employee has reached the number of overtime requests allowed a day.
        /// </summary>
        public static string MsgEmployeeHaveOverlappedRequests {
            get {
                return ResourceManager.GetString("MsgEmployeeHaveOverlappedRequests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee {0} already has an overtime request on that day.
        /// </summary>
        public static string EmployeeHasRequestSameDay {
            get {
                return ResourceManager.GetString("EmployeeHasRequestSameDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The overtime request has no final approval track.
        /// </summary>
        public static string MsgOverTimeRequestFinalApprovalTrack {
            get {
                return ResourceManager.GetString("MsgOverTimeRequestFinalApprovalTrack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The employee's attendance shows no overtime on that day.
        /// </summary>
        public static string MsgOvertimeFinalFromTimeAttandanceNotVaild {
            get {
                return ResourceManager.GetString("MsgOvertimeFinalFromTimeAttandanceNotVaild", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The employee has no vacation by time on that day.
        /// </summary>
        public static string MsgEmpDontHaveVacationByTime {
            get {
                return ResourceManager.GetString("MsgEmpDontHaveVacationByTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The employee has no permission request for this overtime.
        /// </summary>
        public static string MsgEmpDontHavePermissionsRequest {
            get {
                return ResourceManager.GetString("MsgEmpDontHavePermissionsRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the actual overtime minutes.
        /// </summary>
        public static string MsgShouldBeEnterOverTimeActualMinutes {
            get {
                return ResourceManager.GetString("MsgShouldBeEnterOverTimeActualMinutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The actual overtime is less than the minimum overtime hours.
        /// </summary>
        public static string MsgActualMinuteValidation {
            get {
                return ResourceManager.GetString("MsgActualMinuteValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The overtime can't be more than {0} hours.
        /// </summary>
        public static string OverTimeRequired {
            get {
                return ResourceManager.GetString("OverTimeRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The overtime hours should be at least {0} hours (the shift hours).
        /// </summary>
        public static string OvertimeHoursShouldBeMoreThanOrEqualOverTimeShiftHours {
            get {
                return ResourceManager.GetString("OvertimeHoursShouldBeMoreThanOrEqualOverTimeShiftHours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The time to is after the end of the morning overtime ({0}).
        /// </summary>
        public static string OverTimeTimeToOutOfRangeOverTimeMorning {
            get {
                return ResourceManager.GetString("OverTimeTimeToOutOfRangeOverTimeMorning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The time to is after the end of the evening overtime ({0}).
        /// </summary>
        public static string OverTimeTimeToOutOfRangeOverTimeEvening {
            get {
                return ResourceManager.GetString("OverTimeTimeToOutOfRangeOverTimeEvening", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set the vacation code the overtime is related to.
        /// </summary>
        public static string OvertimeRelatedToVacationCodeRequirred {
            get {
                return ResourceManager.GetString("OvertimeRelatedToVacationCodeRequirred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The vacation code the overtime is related to is not a vacation type.
        /// </summary>
        public static string OvertimeRelatedToVacationCodeNotExistInVacationType {
            get {
                return ResourceManager.GetString("OvertimeRelatedToVacationCodeNotExistInVacationType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to For employee {0}: .
        /// </summary>
        public static string MsgForEmployee {
            get {
                return ResourceManager.GetString("MsgForEmployee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the attendance shows no overtime on.
        /// </summary>
        public static string MsgOvertimeAttandanceNotVaild {
            get {
                return ResourceManager.GetString("MsgOvertimeAttandanceNotVaild", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the time from is before the attendance's overtime start.
        /// </summary>
        public static string MsgOvertimeRequestTimeFromNotVaild {
            get {
                return ResourceManager.GetString("MsgOvertimeRequestTimeFromNotVaild", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the time to is after the attendance's overtime end.
        /// </summary>
        public static string MsgOvertimeRequestTimeToNotVaild {
            get {
                return ResourceManager.GetString("MsgOvertimeRequestTimeToNotVaild", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to a permission request is required.
        /// </summary>
        public static string PermissionRequestRequired {
            get {
                return ResourceManager.GetString("PermissionRequestRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The request date is a day off of employee {0}.
        /// </summary>
        public static string RequestDateInDayOff {
            get {
                return ResourceManager.GetString("RequestDateInDayOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The request date is a holiday of employee {0}.
        /// </summary>
        public static string RequestDateInHoliday {
            get {
                return ResourceManager.GetString("RequestDateInHoliday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee number {0} is invalid or you are not authorized for it.
        /// </summary>
        public static string MsgEmployeeNumberIsInvalidYouAreNotAuthorized {
            get {
                return ResourceManager.GetString("MsgEmployeeNumberIsInvalidYouAreNotAuthorized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The number of minutes must be greater than {0}.
        /// </summary>
        public static string MsgEmployeeCodeThenumberMinutesMustBeGreaterThan {
            get {
                return ResourceManager.GetString("MsgEmployeeCodeThenumberMinutesMustBeGreaterThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The request date is required.
        /// </summary>
        public static string MsgRequestDateRequired {
            get {
                return ResourceManager.GetString("MsgRequestDateRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The overtime can't be less than {0} hours.
        /// </summary>
        public static string MinHourOverTimeRequired {
            get {
                return ResourceManager.GetString("MinHourOverTimeRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The overtime hours should be more than {0} hours (the shift hours).
        /// </summary>
        public static string OvertimeHoursShouldBeMoreThanOverTimeShiftHours {
            get {
                return ResourceManager.GetString("OvertimeHoursShouldBeMoreThanOverTimeShiftHours", resourceCulture);
            }
        }
    }
}
