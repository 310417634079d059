/*
 * Builds AutoMapper type maps between DAL.WorkFlow entities and view models in the Models
 * namespaces, and in one case between two models. Each CreateMap covers one direction only, so a
 * pair that is both read and written needs two lines. A map with no options copies members by
 * matching names. The first block runs mostly from models to entities, the second mostly from
 * entities to models, and a few pairs come at the end. A nested collection only maps when an
 * element map exists in the same configuration. ForMember entries rename, convert, compute or
 * ignore members, and the ignored ones are mostly navigation properties.
 */
using System;
using AutoMapper;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Registers the maps between the workflow entities and their models, both ways where the
    /// repositories map both ways, and the maps of the rows and collections they carry. Call it
    /// once while building the AutoMapper configuration.
    /// </summary>
    public static class WorkFlowAutoMapperConfig
    {
        /// <summary>
        /// The order of the CreateMap calls does not matter, because AutoMapper resolves maps when
        /// the configuration is built. An element map registered below a collection map still
        /// serves that collection.
        /// </summary>
        public static void Configure(IMapperConfigurationExpression cfg)
        {
            // Model-to-entity maps without options copy every member whose name matches on both
            // types, including any navigation property that has the same name on each.
            cfg.CreateMap<Models.WorkFlow.AirTicketOfferFileModel, DAL.WorkFlow.WF_AirTicketOfferFile>();
            cfg.CreateMap<Models.WorkFlow.AirTicketOfferModel, DAL.WorkFlow.WF_AirTicketOffer>();
            cfg.CreateMap<Models.WorkFlow.AirTicketRequestSignatureModel, DAL.WorkFlow.WF_AirTicketRequestSignature>();
            // BonusType maps both ways, with its entity-to-model map in the second block.
            // BonusTypePenalty only maps to the entity.
            cfg.CreateMap<Models.Base.BonusTypeModel, DAL.WorkFlow.WF_BonusType>();
            cfg.CreateMap<Models.Base.BonusTypePenaltyModel, DAL.WorkFlow.WF_BonusTypePenalty>();
            cfg.CreateMap<Models.WorkFlow.CasualRequestModel, DAL.WorkFlow.WF_CasualRequest>();
            cfg.CreateMap<Models.WorkFlow.CasualRequestSectionModel, DAL.WorkFlow.WF_CasualRequestSection>();
            // Ignoring WF_Track stops the mapping from replacing or clearing the entity's track
            // navigation. If the model carries the track's key, that key is still copied.
            cfg.CreateMap<Models.WorkFlow.ChangeDayoffRequestModel, DAL.WorkFlow.WF_ChangeDayoffRequest>().ForMember(d => d.WF_Track, o => o.Ignore());
            cfg.CreateMap<Models.WorkFlow.ChangeDayoffRequestSignatureModel, DAL.WorkFlow.WF_ChangeDayoffRequestSignature>();
            // CloseAttendance is mapped both ways, here and two lines below. Its detail rows only
            // map from model to entity.
            cfg.CreateMap<DAL.WorkFlow.CloseAttendance, Models.Personal.AttendanceApi.CloseAttendanceModel>();
            cfg.CreateMap<Models.Personal.AttendanceApi.CloseAttendanceDetailModel, DAL.WorkFlow.CloseAttendanceDetail>();
            cfg.CreateMap<Models.Personal.AttendanceApi.CloseAttendanceModel, DAL.WorkFlow.CloseAttendance>();
            cfg.CreateMap<Models.WorkFlow.CompensationAllowanceLevelsModel, DAL.WorkFlow.WF_CompensationAllowanceLevels>();
            cfg.CreateMap<Models.WorkFlow.CompensationAllowanceTypesModel, DAL.WorkFlow.WF_CompensationAllowanceTypes>();
            cfg.CreateMap<Models.WorkFlow.CompensationRequestForADayOfRestModel, DAL.WorkFlow.WF_CompensationRequestForADayOfRest>();
            cfg.CreateMap<Models.WorkFlow.CompensationRequestForADayOfRestSignatureModel, DAL.WorkFlow.WF_CompensationRequestForADayOfRestSignature>();
            cfg.CreateMap<Models.WorkFlow.DirectionModel, DAL.WorkFlow.WF_Direction>();
            cfg.CreateMap<Models.WorkFlow.DisclaimerRequestSignatureModel, DAL.WorkFlow.WF_DisclaimerRequestSignature>();
            cfg.CreateMap<Models.WorkFlow.EmailNotificationModel, DAL.WorkFlow.WF_EmailNotification>();
            cfg.CreateMap<Models.WorkFlow.EmployeeTrackModel, DAL.WorkFlow.WF_EmployeeTrack>();
            cfg.CreateMap<Models.Common.EmployeesExperienceModel, DAL.WorkFlow.WF_EmployeesExperiences>();
            cfg.CreateMap<Models.WorkFlow.FinancialPaymentTypeModel, DAL.WorkFlow.WF_FinancialPaymentType>();
            // FingerArea, FingerAreaProject, FingerAreaRegion and FingerAreaUnit are each
            // registered both ways in this block. Their point and detail rows map model-to-entity
            // here and entity-to-model near the end.
            cfg.CreateMap<DAL.WorkFlow.FingerArea, Models.WorkFlow.FingerAreaModel>();
            cfg.CreateMap<Models.WorkFlow.FingerAreaEmployeeModel, DAL.WorkFlow.FingerAreaEmployee>();
            cfg.CreateMap<Models.WorkFlow.FingerAreaModel, DAL.WorkFlow.FingerArea>();
            cfg.CreateMap<Models.WorkFlow.FingerAreaPointModel, DAL.WorkFlow.FingerAreaPoint>();
            cfg.CreateMap<DAL.WorkFlow.FingerAreaProject, Models.WorkFlow.FingerAreaProjectsModel>();
            cfg.CreateMap<Models.WorkFlow.FingerAreaProjectDetailModel, DAL.WorkFlow.FingerAreaProjectDetail>();
            cfg.CreateMap<Models.WorkFlow.FingerAreaProjectsModel, DAL.WorkFlow.FingerAreaProject>();
            cfg.CreateMap<DAL.WorkFlow.FingerAreaRegion, Models.WorkFlow.FingerAreaRegionModel>();
            cfg.CreateMap<Models.WorkFlow.FingerAreaRegionModel, DAL.WorkFlow.FingerAreaRegion>();
            cfg.CreateMap<Models.WorkFlow.FingerAreaRegionPointModel, DAL.WorkFlow.FingerAreaRegionPoint>();
            cfg.CreateMap<DAL.WorkFlow.FingerAreaUnit, Models.WorkFlow.FingerAreaUnitModel>();
            cfg.CreateMap<Models.WorkFlow.FingerAreaUnitModel, DAL.WorkFlow.FingerAreaUnit>();
            cfg.CreateMap<Models.WorkFlow.FingerPrintTypeModel, DAL.WorkFlow.WF_FingerPrintType>();
            cfg.CreateMap<Models.WorkFlow.GeneralRequestTypeModel, DAL.WorkFlow.WF_GeneralRequestType>();
            // Inventory items, stores and units only map from entity to model.
            cfg.CreateMap<DAL.WorkFlow.INV_Items, Models.WorkFlow.InvItemsModel>();
            cfg.CreateMap<DAL.WorkFlow.INV_Stores, Models.WorkFlow.InvStoresModel>();
            cfg.CreateMap<DAL.WorkFlow.INV_ItemUnits, Models.WorkFlow.InvItemUnitsModel>();
            cfg.CreateMap<Models.Common.KeepingModel, DAL.WorkFlow.WF_Keeping>();
            cfg.CreateMap<Models.WorkFlow.KeepingTypesModel, DAL.WorkFlow.WF_KeepingTypes>();
            cfg.CreateMap<Models.WorkFlow.LetterAuthorityModel, DAL.WorkFlow.WF_LetterAuthority>();
            cfg.CreateMap<Models.WorkFlow.LoanRequestSignatureModel, DAL.WorkFlow.WF_LoanRequestSignature>();
            cfg.CreateMap<Models.WorkFlow.LoanTypeDetialsModel, DAL.WorkFlow.WF_LoanTypeDetials>();
            cfg.CreateMap<Models.WorkFlow.LoanTypeModel, DAL.WorkFlow.WF_LoanType>();
            cfg.CreateMap<Models.WorkFlow.MaintenanceTypeModel, DAL.WorkFlow.WF_MaintenanceType>();
            cfg.CreateMap<Models.WorkFlow.MasterRequestsConditionModel, DAL.WorkFlow.WF_MasterRequestsCondition>();
            cfg.CreateMap<Models.WorkFlow.MasterRequestsFileModel, DAL.WorkFlow.WF_MasterRequestsFiles>();
            // The same Ignore on WF_Track as for the day-off request, here for master requests.
            cfg.CreateMap<Models.WorkFlow.MasterRequestsModel, DAL.WorkFlow.WF_MasterRequests>().ForMember(d => d.WF_Track, o => o.Ignore());
            cfg.CreateMap<Models.WorkFlow.MonthlyEffectsRequestModel, DAL.WorkFlow.WF_MonthlyEffectsRequest>();
            cfg.CreateMap<Models.WorkFlow.MasterRequestsSignatureModel, DAL.WorkFlow.WF_MasterRequestsSignature>();
            cfg.CreateMap<Models.WorkFlow.MissionPlaceLevelModel, DAL.WorkFlow.WF_MissionPlaceLevel>();
            cfg.CreateMap<Models.WorkFlow.MissionPlaceModel, DAL.WorkFlow.WF_MissionPlace>();
            // ReplacementEmployee gets its reverse map a few lines below, so it can be both read
            // and written.
            cfg.CreateMap<Models.WorkFlow.ReplacementEmployeeModel, DAL.WorkFlow.ReplacementEmployee>();
            cfg.CreateMap<Models.WorkFlow.MonthlyEffectTypeModel, DAL.WorkFlow.WF_MonthlyEffectType>();
            cfg.CreateMap<Models.WorkFlow.NewEmployeesRequestModel, DAL.WorkFlow.WF_NewEmployeesRequest>();
            cfg.CreateMap<Models.WorkFlow.NewEmployeesRequestSignatureModel, DAL.WorkFlow.WF_NewEmployeesRequestSignature>();
            cfg.CreateMap<Models.WorkFlow.NewHireRequestConditionModel, DAL.WorkFlow.WF_NewHireRequestCondition>();
            cfg.CreateMap<Models.WorkFlow.NewHireRequestFilesModel, DAL.WorkFlow.WF_NewHireRequestFiles>();
            cfg.CreateMap<Models.WorkFlow.NewHireRequestModel, DAL.WorkFlow.WF_NewHireRequest>();
            cfg.CreateMap<Models.WorkFlow.NewHireRequestSignatureModel, DAL.WorkFlow.WF_NewHireRequestSignature>();
            cfg.CreateMap<Models.WorkFlow.NewJobRequestConditionModel, DAL.WorkFlow.WF_NewJobRequestCondition>();
            // Overtime requests, their final signatures and signatures, and symphony requests with
            // their signatures all get reverse maps in the second block.
            cfg.CreateMap<Models.WorkFlow.OverTimeRequestFinalSignatureModel, DAL.WorkFlow.WF_OverTimeRequestFinalSignature>();
            cfg.CreateMap<Models.WorkFlow.OverTimeRequestModel, DAL.WorkFlow.WF_OverTimeRequest>();
            cfg.CreateMap<Models.WorkFlow.OverTimeRequestSignatureModel, DAL.WorkFlow.WF_OverTimeRequestSignature>();
            cfg.CreateMap<Models.WorkFlow.OverTimeSymphonyRequestModel, DAL.WorkFlow.WF_OverTimeSymphonyRequest>();
            cfg.CreateMap<Models.WorkFlow.OverTimeSymphonyRequestSignatureModel, DAL.WorkFlow.WF_OverTimeSymphonyRequestSignature>();
            // Model-to-model: copies the matching members of a symphony overtime request into the
            // add model of an ordinary overtime request.
            cfg.CreateMap<Models.WorkFlow.OverTimeSymphonyRequestModel, Models.WorkFlow.OverTimeRequestAddModel>();
            cfg.CreateMap<Models.WorkFlow.OvertimeEventTypeModel, DAL.WorkFlow.WF_OvertimeEventType>();
            cfg.CreateMap<Models.WorkFlow.OvertimeTypeModel, DAL.WorkFlow.WF_OvertimeType>();
            // PenaltiesList only maps from entity to model. ProjectContract has two target models,
            // and only ProjectsContractModel maps back to the entity.
            cfg.CreateMap<DAL.WorkFlow.PenaltiesList, Models.Base.PenaltiesListModel>();
            cfg.CreateMap<Models.WorkFlow.PenaltyRequestModel, DAL.WorkFlow.WF_PenaltyRequest>();
            cfg.CreateMap<Models.WorkFlow.PenaltyRequestSignatureModel, DAL.WorkFlow.WF_PenaltyRequestSignature>();
            cfg.CreateMap<DAL.WorkFlow.ProjectContract, Models.Common.ProjectContractModel>();
            cfg.CreateMap<DAL.WorkFlow.ProjectContract, Models.Common.ProjectsContractModel>();
            cfg.CreateMap<Models.Common.ProjectsContractModel, DAL.WorkFlow.ProjectContract>();
            cfg.CreateMap<Models.WorkFlow.PromotionRequestSignatureModel, DAL.WorkFlow.WF_PromotionRequestSignature>();
            cfg.CreateMap<DAL.WorkFlow.ReplacementEmployee, Models.WorkFlow.ReplacementEmployeeModel>();
            cfg.CreateMap<Models.WorkFlow.RequestSignaturesFileModel, DAL.WorkFlow.WF_RequestSignaturesFile>();
            // RequestType maps both ways. RequestTypeGroup only has the entity-to-model map in the
            // second block.
            cfg.CreateMap<Models.WorkFlow.RequestTypeModel, DAL.WorkFlow.WF_RequestType>();
            cfg.CreateMap<Models.WorkFlow.RequestTypeSubContractGroupModel, DAL.WorkFlow.WF_RequestTypeSubContractGroups>();
            cfg.CreateMap<Models.WorkFlow.RequestsFileModel, DAL.WorkFlow.WF_RequestsFile>();
            cfg.CreateMap<Models.WorkFlow.ResidenceTypeModel, DAL.WorkFlow.WF_ResidenceTypes>();
            // Used by the resignation repository's Add, Edit and CancelResignationRequest. The map
            // has no Ignore entries, so every member named alike on model and entity is copied,
            // navigations included.
            cfg.CreateMap<Models.WorkFlow.ResignationRequestModel, DAL.WorkFlow.WF_ResignationRequest>();
            cfg.CreateMap<Models.WorkFlow.ResignationRequestSignatureModel, DAL.WorkFlow.WF_ResignationRequestSignature>();
            // SalaryDetail is mapped both ways. The reverse map on the next line serves the
            // SalaryDetails member of the new-hire map further down.
            cfg.CreateMap<Models.Common.SalaryDetailModel, DAL.WorkFlow.WF_SalaryDetail>();
            cfg.CreateMap<DAL.WorkFlow.WF_SalaryDetail, Models.Common.SalaryDetailModel>();
            cfg.CreateMap<Models.WorkFlow.SendEmailSetupModel, DAL.WorkFlow.WF_SendEmailSetup>();
            cfg.CreateMap<Models.WorkFlow.StaffReplacementModel, DAL.WorkFlow.WF_StaffReplacement>();
            cfg.CreateMap<DAL.WorkFlow.SubContractGroup, Models.WorkFlow.SubContractGroupModel>();
            cfg.CreateMap<Models.WorkFlow.TaskForceDirectionModel, DAL.WorkFlow.WF_TaskForceDirection>();
            cfg.CreateMap<DAL.WorkFlow.TimePermissionsType, Models.WorkFlow.TimePermissionsTypeModel>();
            cfg.CreateMap<Models.Base.TimeSheetModel, DAL.WorkFlow.TimeSheet>();
            // Track detail, general types, levels, max-days detail and nationalities are
            // Models.Common types. Their reverse maps sit at the end.
            cfg.CreateMap<Models.Common.TrackDetailModel, DAL.WorkFlow.WF_TrackDetail>();
            cfg.CreateMap<Models.Common.TrackGeneralTypesModel, DAL.WorkFlow.WF_TrackGeneralTypes>();
            cfg.CreateMap<Models.Common.TrackLevelsModel, DAL.WorkFlow.WF_TrackLevels>();
            cfg.CreateMap<Models.Common.TrackMaxDaysDetailModel, DAL.WorkFlow.WF_TrackMaxDaysDetail>();
            cfg.CreateMap<Models.WorkFlow.TrackMaxDaysModel, DAL.WorkFlow.WF_TrackMaxDays>();
            cfg.CreateMap<Models.WorkFlow.TrackModel, DAL.WorkFlow.WF_Track>();
            cfg.CreateMap<Models.Common.TrackNationalitiesModel, DAL.WorkFlow.WF_TrackNationalities>();
            cfg.CreateMap<Models.WorkFlow.TypeResidencyFeesModel, DAL.WorkFlow.WF_TypeResidencyFees>();
            // UserModifyAttendance and UserType are each registered both ways, next to each other.
            cfg.CreateMap<DAL.WorkFlow.UserModifyAttendance, Models.Base.UserModifyAttendanceModel>();
            cfg.CreateMap<Models.Base.UserModifyAttendanceModel, DAL.WorkFlow.UserModifyAttendance>();
            cfg.CreateMap<Models.WorkFlow.UserTrackNotificationModel, DAL.WorkFlow.WF_UserTrackNotification>();
            cfg.CreateMap<DAL.WorkFlow.UserType, Models.WorkFlow.UserTypeModel>();
            cfg.CreateMap<Models.WorkFlow.UserTypeModel, DAL.WorkFlow.UserType>();
            cfg.CreateMap<Models.WorkFlow.VacationPlanModel, DAL.WorkFlow.WF_VacationPlan>();
            // Two models write into the same WF_VacationRequest entity. In the second block the
            // entity is read back into three models.
            cfg.CreateMap<Models.WorkFlow.VacationRequestModel, DAL.WorkFlow.WF_VacationRequest>();
            cfg.CreateMap<Models.WorkFlow.CombinedVacationsRequestModel, DAL.WorkFlow.WF_VacationRequest>();
            cfg.CreateMap<Models.WorkFlow.VacationRequestSignatureModel, DAL.WorkFlow.WF_VacationRequestSignature>();
            cfg.CreateMap<DAL.WorkFlow.VacationType, Models.WorkFlow.VacationTypeModel>();
            cfg.CreateMap<Models.WorkFlow.VehicleTypeModel, DAL.WorkFlow.WF_VehicleType>();
            cfg.CreateMap<Models.WorkFlow.WFCostCenterModel, DAL.WorkFlow.WF_CostCenter>();
            // From here on the maps run mostly from entity to model.
            cfg.CreateMap<DAL.WorkFlow.WF_AirTicketOffer, Models.WorkFlow.AirTicketOfferModel>();
            // The entity collection WF_AirTicketRequestSignature and the model list
            // AirTicketRequestSignatures have different names, so MapFrom links them. Each element
            // then goes through the signature map on the next line.
            cfg.CreateMap<DAL.WorkFlow.WF_AirTicketRequest, Models.WorkFlow.AirTicketRequestModel>()
                .ForMember(d => d.AirTicketRequestSignatures, o => o.MapFrom(s => s.WF_AirTicketRequestSignature));
            cfg.CreateMap<DAL.WorkFlow.WF_AirTicketRequestSignature, Models.WorkFlow.AirTicketRequestSignatureModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_BonusType, Models.Base.BonusTypeModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_CasualRequest, Models.WorkFlow.CasualRequestModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_CasualRequestSignature, Models.WorkFlow.CasualRequestSignatureModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_ChangeDayoffRequest, Models.WorkFlow.ChangeDayoffRequestModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_ChangeDayoffRequestSignature, Models.WorkFlow.ChangeDayoffRequestSignatureModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_CompensationAllowanceTypes, Models.WorkFlow.CompensationAllowanceTypesModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_CompensationRequestForADayOfRestSignature, Models.WorkFlow.CompensationRequestForADayOfRestSignatureModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_CompensationRequestForADayOfRest, Models.WorkFlow.CompensationRequestForADayOfRestModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_CompensationRequestFinalDayRestSignature, Models.WorkFlow.CompensationRequestFinalDayRestSignatureModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_CostCenter, Models.WorkFlow.WFCostCenterModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_Customer, Models.WorkFlow.CustomerModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_Direction, Models.WorkFlow.DirectionModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_DisclaimerRequestSignature, Models.WorkFlow.DisclaimerRequestSignatureModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_EmailNotification, Models.WorkFlow.EmailNotificationModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_EmployeeTrack, Models.WorkFlow.EmployeeTrackModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_FactorType, Models.WorkFlow.FactorTypeModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_FinancialPaymentType, Models.WorkFlow.FinancialPaymentTypeModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_FingerPrintRequestSignature, Models.WorkFlow.FingerPrintRequestSignatureModel>();
            // RequestDate falls back to RecordAddDate when the entity has none. RequestTime keeps
            // only the time of day of the stored value, or zero when it is null; for example, a
            // stored time of 14:30 on any day gives 14:30. Signatures are ignored, so this map
            // never fills FingerPrintRequestSignatures.
            cfg.CreateMap<DAL.WorkFlow.WF_FingerPrintRequest, Models.WorkFlow.FingerPrintRequestModel>()
                .ForMember(d => d.RequestDate, o => o.MapFrom(s => s.RequestDate ?? s.RecordAddDate))
                .ForMember(d => d.RequestTime, o => o.MapFrom(s => s.RequestTime.HasValue ? s.RequestTime.Value.TimeOfDay : TimeSpan.Zero))
                .ForMember(d => d.FingerPrintRequestSignatures, o => o.Ignore());
            // Reverses the split above: RequestTime becomes the date part of RequestDate plus the
            // time span, so a span of 14:30 gives 14:30 on the request day. A missing
            // RecordAddDate is filled with the local time at mapping. Navigations are ignored, so
            // the mapping never attaches signature, track or employee objects.
            cfg.CreateMap<Models.WorkFlow.FingerPrintRequestModel, DAL.WorkFlow.WF_FingerPrintRequest>()
                .ForMember(d => d.RequestTime, o => o.MapFrom(s => s.RequestDate.Date.Add(s.RequestTime)))
                .ForMember(d => d.RecordAddDate, o => o.MapFrom(s => s.RecordAddDate ?? DateTime.Now))
                .ForMember(d => d.WF_FingerPrintRequestSignature, o => o.Ignore())
                .ForMember(d => d.WF_Track, o => o.Ignore())
                .ForMember(d => d.Employee, o => o.Ignore());
            // Ignoring the parent request and the security user leaves only scalar and key members
            // to copy.
            cfg.CreateMap<Models.WorkFlow.FingerPrintRequestSignatureModel, DAL.WorkFlow.WF_FingerPrintRequestSignature>()
                .ForMember(d => d.WF_FingerPrintRequest, o => o.Ignore())
                .ForMember(d => d.SecurityUser, o => o.Ignore());
            cfg.CreateMap<DAL.WorkFlow.WF_FingerPrintType, Models.WorkFlow.FingerPrintTypeModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_GeneralRequestType, Models.WorkFlow.GeneralRequestTypeModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_KeepingTypes, Models.WorkFlow.KeepingTypesModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_LetterAuthority, Models.WorkFlow.LetterAuthorityModel>();
            // LoanAmount is converted from the entity's decimal to the model's double.
            cfg.CreateMap<DAL.WorkFlow.WF_LoanRequest, Models.WorkFlow.LoanRequestModel>()
                .ForMember(d => d.LoanAmount, o => o.MapFrom(s => (double)s.LoanAmount));
            // Nullable ids and the amount become 0 when absent, so a null LoanAmount is stored as
            // 0m. The six navigations are ignored, so only key columns tie the loan to its type,
            // track and employee.
            cfg.CreateMap<Models.WorkFlow.LoanRequestModel, DAL.WorkFlow.WF_LoanRequest>()
                .ForMember(d => d.LoanRequestId, o => o.MapFrom(s => s.LoanRequestId ?? 0))
                .ForMember(d => d.LoanTypeCode, o => o.MapFrom(s => s.LoanTypeCode ?? 0))
                .ForMember(d => d.LoanAmount, o => o.MapFrom(s => (decimal)(s.LoanAmount ?? 0)))
                .ForMember(d => d.DepartmentApprovalStatus, o => o.Ignore())
                .ForMember(d => d.HRApprovalStatus, o => o.Ignore())
                .ForMember(d => d.Employee, o => o.Ignore())
                .ForMember(d => d.WF_LoanType, o => o.Ignore())
                .ForMember(d => d.WF_Track, o => o.Ignore())
                .ForMember(d => d.WF_LoanRequestSignature, o => o.Ignore());
            cfg.CreateMap<DAL.WorkFlow.WF_LoanRequestSplitDetail, Models.WorkFlow.LoanRequestSplitDetailModel>();
            // The key is ignored, so mapping onto a tracked row keeps that row's code, and a new
            // object keeps its default.
            cfg.CreateMap<Models.WorkFlow.LoanRequestSplitDetailModel, DAL.WorkFlow.WF_LoanRequestSplitDetail>()
                .ForMember(d => d.LoanRequestSplitDetailCode, o => o.Ignore());
            cfg.CreateMap<DAL.WorkFlow.WF_LoanRequestSignature, Models.WorkFlow.LoanRequestSignatureModel>();
            // The two navigation collections are renamed and mapped through the element maps on
            // the next two lines.
            cfg.CreateMap<DAL.WorkFlow.WF_LoanType, Models.WorkFlow.LoanTypeModel>()
                .ForMember(d => d.LoanTypeDetialsNavigation, o => o.MapFrom(s => s.WF_LoanTypeDetials))
                .ForMember(d => d.LoanTypeSplitNavigation, o => o.MapFrom(s => s.WF_LoanTypeSplit));
            cfg.CreateMap<DAL.WorkFlow.WF_LoanTypeDetials, Models.WorkFlow.LoanTypeDetialsModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_LoanTypeSplit, Models.Common.LoanTypeSplitModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_MaintenanceType, Models.WorkFlow.MaintenanceTypeModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_MasterRequests, Models.WorkFlow.MasterRequestsModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_MonthlyEffectsRequest, Models.WorkFlow.MonthlyEffectsRequestModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_MasterRequestsSignature, Models.WorkFlow.MasterRequestsSignatureModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_MissionPlace, Models.WorkFlow.MissionPlaceModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_MissionPlaceLevel, Models.WorkFlow.MissionPlaceLevelModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_MonthlyEffectType, Models.WorkFlow.MonthlyEffectTypeModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_NewEmployeesRequest, Models.WorkFlow.NewEmployeesRequestModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_NewEmployeesRequestSignature, Models.WorkFlow.NewEmployeesRequestSignatureModel>();
            // Both collections are renamed. Signatures use the map on the next line, and salary
            // details use the WF_SalaryDetail map registered earlier.
            cfg.CreateMap<DAL.WorkFlow.WF_NewHireRequest, Models.WorkFlow.NewHireRequestModel>()
                .ForMember(d => d.NewHireRequestSignatures, o => o.MapFrom(s => s.WF_NewHireRequestSignature))
                .ForMember(d => d.SalaryDetails, o => o.MapFrom(s => s.WF_SalaryDetail));
            cfg.CreateMap<DAL.WorkFlow.WF_NewHireRequestSignature, Models.WorkFlow.NewHireRequestSignatureModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_OverTimeRequest, Models.WorkFlow.OverTimeRequestModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_OverTimeRequestFinalSignature, Models.WorkFlow.OverTimeRequestFinalSignatureModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_OverTimeRequestSignature, Models.WorkFlow.OverTimeRequestSignatureModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_OverTimeSymphonyRequest, Models.WorkFlow.OverTimeSymphonyRequestModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_OverTimeSymphonyRequestSignature, Models.WorkFlow.OverTimeSymphonyRequestSignatureModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_OvertimeEventType, Models.WorkFlow.OvertimeEventTypeModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_OvertimeType, Models.WorkFlow.OvertimeTypeModel>();
            // Penalty, promotion and resignation requests all rename their signature collection in
            // the same way.
            cfg.CreateMap<DAL.WorkFlow.WF_PenaltyRequest, Models.WorkFlow.PenaltyRequestModel>()
                .ForMember(d => d.PenaltyRequestSignatures, o => o.MapFrom(s => s.WF_PenaltyRequestSignature));
            cfg.CreateMap<DAL.WorkFlow.WF_PenaltyRequestSignature, Models.WorkFlow.PenaltyRequestSignatureModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_PermissionRequestSignature, Models.WorkFlow.PermissionRequestSignatureModel>();
            // Permission signatures map both ways.
            cfg.CreateMap<Models.WorkFlow.PermissionRequestSignatureModel, DAL.WorkFlow.WF_PermissionRequestSignature>();
            cfg.CreateMap<DAL.WorkFlow.WF_PromotionRequest, Models.WorkFlow.PromotionRequestModel>()
                .ForMember(d => d.PromotionRequestSignatures, o => o.MapFrom(s => s.WF_PromotionRequestSignature));
            // Promotion requests and their detail rows map both ways.
            cfg.CreateMap<Models.WorkFlow.PromotionRequestModel, DAL.WorkFlow.WF_PromotionRequest>();
            cfg.CreateMap<DAL.WorkFlow.WF_PromotionRequestDetail, Models.WorkFlow.PromotionRequestDetailModel>();
            cfg.CreateMap<Models.WorkFlow.PromotionRequestDetailModel, DAL.WorkFlow.WF_PromotionRequestDetail>();
            cfg.CreateMap<DAL.WorkFlow.WF_PromotionRequestSignature, Models.WorkFlow.PromotionRequestSignatureModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_ReimbursementDocument, Models.WorkFlow.ReimbursementDocumentModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_RequestSignaturesFile, Models.WorkFlow.RequestSignaturesFileModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_RequestType, Models.WorkFlow.RequestTypeModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_RequestTypeGroup, Models.WorkFlow.RequestTypeGroupModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_ResidenceTypes, Models.WorkFlow.ResidenceTypeModel>();
            // Serves GetById, GetDetails and GetResignationRequestWithSigById. The signature list
            // is filled from the entity's collection as it stands when the mapping runs.
            cfg.CreateMap<DAL.WorkFlow.WF_ResignationRequest, Models.WorkFlow.ResignationRequestModel>()
                .ForMember(d => d.ResignationRequestSignatures, o => o.MapFrom(s => s.WF_ResignationRequestSignature));
            cfg.CreateMap<DAL.WorkFlow.WF_ResignationRequestSignature, Models.WorkFlow.ResignationRequestSignatureModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_SendEmailSetup, Models.WorkFlow.SendEmailSetupModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_TaskForceDirection, Models.WorkFlow.TaskForceDirectionModel>();
            // WF_Track has two target models, one of them in the ApiDto namespace.
            cfg.CreateMap<DAL.WorkFlow.WF_Track, Models.WorkFlow.TrackModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_Track, Models.WorkFlow.ApiDto.ApiTrackModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_TrackMaxDays, Models.WorkFlow.TrackMaxDaysModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_TypeResidencyFees, Models.WorkFlow.TypeResidencyFeesModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_UserTrackNotification, Models.WorkFlow.UserTrackNotificationModel>();
            // One entity is read into three models, each by name-matched members.
            cfg.CreateMap<DAL.WorkFlow.WF_VacationRequest, Models.WorkFlow.VacationRequestModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_VacationRequest, Models.WorkFlow.CombinedVacationsRequestModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_VacationRequest, Models.WorkFlow.CombinedVacationsRequestDetailModel>();
            // UnitNumber is read from the parent request through the signature's navigation, so
            // the parent must be reachable when the signature is mapped.
            cfg.CreateMap<DAL.WorkFlow.WF_VacationRequestSignature, Models.WorkFlow.CombinedVacationsRequestSignatureModel>()
                .ForMember(d => d.UnitNumber, o => o.MapFrom(s => s.WF_VacationRequest.UnitNumber));
            cfg.CreateMap<DAL.WorkFlow.WF_VacationRequestSignature, Models.WorkFlow.VacationRequestSignatureModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_VehicleType, Models.WorkFlow.VehicleTypeModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_Vendor, Models.WorkFlow.VendorModel>();
            // letterTypes maps both ways.
            cfg.CreateMap<DAL.WorkFlow.WF_letterTypes, Models.WorkFlow.letterTypeModel>();
            cfg.CreateMap<Models.WorkFlow.letterTypeModel, DAL.WorkFlow.WF_letterTypes>();
            // Completes the entity-to-model side for the finger-area points and details whose
            // model-to-entity maps are in the first block.
            cfg.CreateMap<DAL.WorkFlow.FingerAreaPoint, Models.WorkFlow.FingerAreaPointModel>();
            cfg.CreateMap<DAL.WorkFlow.FingerAreaProjectDetail, Models.WorkFlow.FingerAreaProjectDetailModel>();
            cfg.CreateMap<DAL.WorkFlow.FingerAreaRegionPoint, Models.WorkFlow.FingerAreaRegionPointModel>();
            // Generals, hire-candidate, new-job, reimbursement and store-transaction requests are
            // added model-to-entity here. The lines below give each of them its reverse map.
            cfg.CreateMap<Models.WorkFlow.GeneralsRequestModel, DAL.WorkFlow.WF_GeneralsRequest>();
            cfg.CreateMap<Models.Personal.HireCandidateRequestModel, DAL.WorkFlow.WF_HireCandidateRequest>();
            cfg.CreateMap<Models.WorkFlow.NewJobRequestModel, DAL.WorkFlow.WF_NewJobRequest>();
            cfg.CreateMap<Models.WorkFlow.ReimbursementRequestModel, DAL.WorkFlow.WF_ReimbursementRequest>();
            cfg.CreateMap<Models.WorkFlow.StoreTransactionRequestsModel, DAL.WorkFlow.WF_StoreTransactionRequests>();
            cfg.CreateMap<DAL.WorkFlow.WF_GeneralsRequest, Models.WorkFlow.GeneralsRequestModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_HireCandidateRequest, Models.Personal.HireCandidateRequestModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_NewJobRequest, Models.WorkFlow.NewJobRequestModel>();
            // Reverse maps for master request conditions and files, whose model-to-entity maps are
            // in the first block.
            cfg.CreateMap<DAL.WorkFlow.WF_MasterRequestsCondition, Models.WorkFlow.MasterRequestsConditionModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_MasterRequestsFiles, Models.WorkFlow.MasterRequestsFileModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_ReimbursementRequest, Models.WorkFlow.ReimbursementRequestModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_StoreTransactionRequests, Models.WorkFlow.StoreTransactionRequestsModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_EmployeesExperiences, Models.Common.EmployeesExperienceModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_NewHireRequestFiles, Models.WorkFlow.NewHireRequestFilesModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_RequestTypeSubContractGroups, Models.WorkFlow.RequestTypeSubContractGroupModel>();
            // Entity-to-model maps for the Models.Common track rows listed in the first block.
            cfg.CreateMap<DAL.WorkFlow.WF_TrackDetail, Models.Common.TrackDetailModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_TrackGeneralTypes, Models.Common.TrackGeneralTypesModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_TrackLevels, Models.Common.TrackLevelsModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_TrackNationalities, Models.Common.TrackNationalitiesModel>();
            cfg.CreateMap<DAL.WorkFlow.WF_TrackMaxDaysDetail, Models.Common.TrackMaxDaysDetailModel>();
            // Pairs with the reimbursement document map in the second block, so documents map both
            // ways.
            cfg.CreateMap<Models.WorkFlow.ReimbursementDocumentModel, DAL.WorkFlow.WF_ReimbursementDocument>();
        }
    }
}
