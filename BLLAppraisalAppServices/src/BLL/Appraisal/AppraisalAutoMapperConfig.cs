/*
 * Registers AutoMapper maps between the appraisal domain entities and their models, one
 * directional map per CreateMap call, with most types registered in both directions. Configure
 * only adds these maps to the expression it is handed, so it must run while the mapper
 * configuration is being built. When mapping models to entities, most navigation properties and
 * child collections are ignored, so only members matched by name are copied and no related objects
 * are created or replaced. When mapping entities to models, the ignored members are names and
 * flags the entity has no source for, and the mapper leaves them at their defaults.
 */
using Models.Appraisal;
using AutoMapper;
using Domain.Appraisal.DomainModels;

namespace BLL.Appraisal
{
    /// <summary>
    /// Static holder with no state of its own; everything it does happens through the configuration
    /// expression passed to Configure.
    /// </summary>
    public static class AppraisalAutoMapperConfig
    {
        /// <summary>
        /// Each CreateMap adds a map keyed by its source and destination types, so the order of the
        /// calls does not change the result. A nested member or collection element is converted
        /// with another map from this list that matches its types.
        /// </summary>
        public static void Configure(IMapperConfigurationExpression cfg)
        {
            // With no member options, every member of PromotionStatusModel is filled by matching
            // names on PromotionStatus. Model members with no matching source stay unmapped.
            cfg.CreateMap<PromotionStatus, PromotionStatusModel>();
            // EvaluationItemPromotionStatus is ignored, so a status built from a model has that
            // collection left at its default. When mapping onto an existing entity, the collection
            // it already holds is kept.
            cfg.CreateMap<PromotionStatusModel, PromotionStatus>()
                .ForMember(p => p.EvaluationItemPromotionStatus, options => options.Ignore());

            // Plain convention map; members are copied by matching names only.
            cfg.CreateMap<CalculationMethod, CalculationMethodModel>();
            // AppraisalCategories is ignored so that mapping a calculation method from its model
            // never rebuilds or clears the categories linked to it.
            cfg.CreateMap<CalculationMethodModel, CalculationMethod>()
                .ForMember(p => p.AppraisalCategories, options => options.Ignore());

            // AppraisalCategory is the hub of many related sets. Every navigation and collection
            // listed is ignored, so mapping a category model copies only the members whose names
            // match and leaves the related graphs as the target entity already had them.
            cfg.CreateMap<AppraisalCategoryModel, AppraisalCategory>()
                .ForMember(p => p.CalculationMethod, options => options.Ignore())
                .ForMember(p => p.DepartmentAppraisalElements, options => options.Ignore())
                .ForMember(p => p.AppraisalCategoryDepartments, options => options.Ignore())
                .ForMember(p => p.AppraisalCategoryElements, options => options.Ignore())
                .ForMember(p => p.EvaluationCategoryTypes, options => options.Ignore())
                .ForMember(p => p.DepartmentEvaluationCategories, options => options.Ignore())
                .ForMember(p => p.EmployeeEvaluationCategories, options => options.Ignore())
                .ForMember(p => p.EvaluationTypeCategoryElements, options => options.Ignore())
                .ForMember(p => p.EvaluationTypeElementCategoryDetails, options => options.Ignore())
                .ForMember(p => p.EvaluationTypeEmployeeElementDetails, options => options.Ignore())
                .ForMember(p => p.EvaluationTypeEmployeeElementFinalDetails, options => options.Ignore());
            // CalculationMethodName is ignored, so it is not flattened from the CalculationMethod
            // navigation. It stays at its default after mapping.
            cfg.CreateMap<AppraisalCategory, AppraisalCategoryModel>()
                .ForMember(p => p.CalculationMethodName, options => options.Ignore());

            // Pure name-matched map from the link entity between categories and category types to
            // its model.
            cfg.CreateMap<AppraisalCategoryType, AppraisalCategoryTypeModel>();
            // Both navigations on the link entity are ignored. A link built from a model carries
            // only the members matched by name, not the related category or category type objects.
            cfg.CreateMap<AppraisalCategoryTypeModel, AppraisalCategoryType>()
                .ForMember(p => p.AppraisalCategory, options => options.Ignore())
                .ForMember(p => p.CategoryType, options => options.Ignore());

            // Plain map from category type to its model, by matching names.
            cfg.CreateMap<CategoryType, CategoryTypeModel>();
            // AppraisalCategoryTypes is ignored, so mapping a model back never touches the
            // category links held by the entity.
            cfg.CreateMap<CategoryTypeModel, CategoryType>()
                .ForMember(p => p.AppraisalCategoryTypes, options => options.Ignore());

            // AppraisalCategoryName is ignored, so the name is not flattened from the navigation
            // and stays at its default.
            cfg.CreateMap<AppraisalCategoryDepartment, AppraisalCategoryDepartmentModel>()
                .ForMember(p => p.AppraisalCategoryName, options => options.Ignore());
            // The AppraisalCategory navigation is ignored, so a department link built from a model
            // does not carry a category object.
            cfg.CreateMap<AppraisalCategoryDepartmentModel, AppraisalCategoryDepartment>()
                .ForMember(p => p.AppraisalCategory, options => options.Ignore());

            // Every navigation and child collection of the element is ignored, so only its own
            // members flow from the model. The AppraisalElementGroup object is not built from the
            // model.
            cfg.CreateMap<AppraisalElementModel, AppraisalElement>()
                .ForMember(p => p.DepartmentAppraisalElementDetails, options => options.Ignore())
                .ForMember(p => p.EmployeeEvaluationItems, options => options.Ignore())
                .ForMember(p => p.EvaluationTypeCategoryElements, options => options.Ignore())
                .ForMember(p => p.EvaluationTypeCategoryElements, options => options.Ignore())
                .ForMember(p => p.AppraisalElementGroup, options => options.Ignore())
                .ForMember(p => p.EvaluationTypeElementCategoryDetails, options => options.Ignore())
                .ForMember(p => p.EvaluationTypeEmployeeElementDetails, options => options.Ignore())
                .ForMember(p => p.EvaluationTypeEmployeeElementFinalDetails, options => options.Ignore());
            // CantEdit, ForManagers and IsElementForManager are model-only flags. Ignoring them
            // leaves each at its default on every model mapped from an element.
            cfg.CreateMap<AppraisalElement, AppraisalElementModel>()
                .ForMember(p => p.CantEdit, options => options.Ignore())
                .ForMember(p => p.ForManagers, options => options.Ignore())
                .ForMember(p => p.IsElementForManager, options => options.Ignore());

            // Both sides of the element/category link are ignored as objects. Only members matched
            // by name, such as any code values, are copied.
            cfg.CreateMap<AppraisalElementCategoryModel, AppraisalElementCategory>()
                .ForMember(p => p.AppraisalElement, options => options.Ignore())
                .ForMember(p => p.AppraisalCategory, options => options.Ignore());
            // The category name and the IsSelected and DisableForManager flags have no source on
            // the link entity, so they keep their defaults.
            cfg.CreateMap<AppraisalElementCategory, AppraisalElementCategoryModel>()
                .ForMember(p => p.AppraisalCategoryName, options => options.Ignore())
                .ForMember(p => p.IsSelected, options => options.Ignore())
                .ForMember(p => p.DisableForManager, options => options.Ignore());

            // The AppraisalElement navigation is ignored, so a section entry built from a model
            // never carries an element object.
            cfg.CreateMap<AppraisalElementSectionModel, AppraisalElementSection>()
                .ForMember(p => p.AppraisalElement, options => options.Ignore());
            // SectionName and IsSelected come back at their defaults; the entity only supplies
            // members matched by name.
            cfg.CreateMap<AppraisalElementSection, AppraisalElementSectionModel>()
                .ForMember(p => p.SectionName, options => options.Ignore())
                .ForMember(p => p.IsSelected, options => options.Ignore());

            // Same rule as the section entry: the AppraisalElement navigation is not mapped from
            // the model.
            cfg.CreateMap<AppraisalElementLevelModel, AppraisalElementLevel>()
                .ForMember(p => p.AppraisalElement, options => options.Ignore());
            // LevelName and IsSelected are not filled from the entity and stay at their defaults
            // after mapping.
            cfg.CreateMap<AppraisalElementLevel, AppraisalElementLevelModel>()
                .ForMember(p => p.LevelName, options => options.Ignore())
                .ForMember(p => p.IsSelected, options => options.Ignore());

            // The AppraisalElement navigation is ignored, so only the position entry's own members
            // matched by name are copied.
            cfg.CreateMap<AppraisalElementPositionModel, AppraisalElementPosition>()
                .ForMember(p => p.AppraisalElement, options => options.Ignore());
            // PositionName, LevelName and IsSelected are not filled by the mapper and stay at
            // their defaults.
            cfg.CreateMap<AppraisalElementPosition, AppraisalElementPositionModel>()
                .ForMember(p => p.PositionName, options => options.Ignore())
                .ForMember(p => p.IsSelected, options => options.Ignore())
                .ForMember(p => p.LevelName, options => options.Ignore());

            // The AppraisalElement navigation is ignored when mapping an element/employee entry
            // from its model.
            cfg.CreateMap<AppraisalElementEmployeeModel, AppraisalElementEmployee>()
                .ForMember(p => p.AppraisalElement, options => options.Ignore());
            // EmployeeName and IsSelected are ignored, so they are not populated from the entity.
            cfg.CreateMap<AppraisalElementEmployee, AppraisalElementEmployeeModel>()
                .ForMember(p => p.EmployeeName, options => options.Ignore())
                .ForMember(p => p.IsSelected, options => options.Ignore());

            // The AppraisalCategory navigation is ignored, so a department element built from a
            // model carries no category object.
            cfg.CreateMap<DepartmentAppraisalElementModel, DepartmentAppraisalElement>()
                .ForMember(p => p.AppraisalCategory, options => options.Ignore());
            // ElementTypeCode, the section and position code lists and the two element counts are
            // not mapped. The counts and lists stay at their defaults after mapping.
            cfg.CreateMap<DepartmentAppraisalElement, DepartmentAppraisalElementModel>()
                .ForMember(p => p.ElementTypeCode, options => options.Ignore())
                .ForMember(p => p.SectionCodesList, options => options.Ignore())
                .ForMember(p => p.PositionCodesList, options => options.Ignore())
                .ForMember(p => p.KpiElementsCount, options => options.Ignore())
                .ForMember(p => p.CompetencyElementsCount, options => options.Ignore());

            // Both navigations are ignored, so a detail row built from a model keeps only members
            // matched by name.
            cfg.CreateMap<DepartmentAppraisalElementDetailModel, DepartmentAppraisalElementDetail>()
                .ForMember(p => p.DepartmentAppraisalElement, options => options.Ignore())
                .ForMember(p => p.AppraisalElement, options => options.Ignore());
            // Display and flag members such as AppraisalElementName, IsBasic and IsMandatoryValue
            // are ignored. They keep their defaults on each mapped detail model.
            cfg.CreateMap<DepartmentAppraisalElementDetail, DepartmentAppraisalElementDetailModel>()
                .ForMember(p => p.AppraisalElementName, options => options.Ignore())
                .ForMember(p => p.ElementTypeCode, options => options.Ignore())
                .ForMember(p => p.IsSelected, options => options.Ignore())
                .ForMember(p => p.IsBasic, options => options.Ignore())
                .ForMember(p => p.IsMandatoryValue, options => options.Ignore());

            // SectionRelationships is mapped from the same-named collection, so each element is
            // converted with the map for its element types. Unlike the navigations ignored
            // elsewhere, this child collection does flow from model to entity.
            cfg.CreateMap<DepartmentRelationshipModel, DepartmentRelationship>()
                .ForMember(p => p.SectionRelationships, options => options.MapFrom(p => p.SectionRelationships));
            // IsSelected and RelatedDepartmentName have no entity source and stay at their
            // defaults; SectionRelationships maps by name.
            cfg.CreateMap<DepartmentRelationship, DepartmentRelationshipModel>()
                .ForMember(p => p.IsSelected, options => options.Ignore())
                .ForMember(p => p.RelatedDepartmentName, options => options.Ignore());

            // EvaluationTypeSetup is mapped explicitly, so it is converted with the setup map
            // registered further down. The other collections of the evaluation type are ignored
            // and left as the entity had them.
            cfg.CreateMap<EvaluationTypeModel, EvaluationType>()
                .ForMember(p => p.DepartmentsEvaluation, options => options.Ignore())
                .ForMember(p => p.EmployeeEvaluations, options => options.Ignore())
                .ForMember(p => p.EvaluationTypeSetup, options => options.MapFrom(p => p.EvaluationTypeSetup))
                .ForMember(p => p.EvaluationTypeCategoryElements, options => options.Ignore())
                .ForMember(p => p.EvaluationTypeElementCategorys, options => options.Ignore())
                .ForMember(p => p.EvaluationTypeEmployeeElements, options => options.Ignore());

            // EvaluationTypeSetup maps back through the same setup map. The usage flag, the scope
            // lists and the period members are ignored and stay at their defaults.
            cfg.CreateMap<EvaluationType, EvaluationTypeModel>()
                .ForMember(p => p.EvaluationTypeSetup, options => options.MapFrom(p => p.EvaluationTypeSetup))
                .ForMember(p => p.EvaluationTypeUsed, options => options.Ignore())
                .ForMember(p => p.EvaluationLocations, options => options.Ignore())
                .ForMember(p => p.EvaluationDivisions, options => options.Ignore())
                .ForMember(p => p.EvaluationDivisions, options => options.Ignore())
                .ForMember(p => p.EvaluationDepartments, options => options.Ignore())
                .ForMember(p => p.EvaluationSections, options => options.Ignore())
                .ForMember(p => p.EvaluationPositions, options => options.Ignore())
                .ForMember(p => p.EvaluationLevels, options => options.Ignore())
                .ForMember(p => p.EvaluationPeriod, options => options.Ignore())
                .ForMember(p => p.EvaluationPeriodUsedInEmpEvaluation, options => options.Ignore());

            // EvaluationType, AttendancePointSetup and AppraisalCategory are ignored, so the row
            // keeps its own members matched by name and never builds these related objects.
            cfg.CreateMap<EvaluationTypeCategoryModel, EvaluationTypeCategory>()
                .ForMember(p => p.EvaluationType, options => options.Ignore())
                .ForMember(p => p.AttendancePointSetup, options => options.Ignore())
                .ForMember(p => p.AppraisalCategory, options => options.Ignore());
            // The selection and change-tracking flags (IsSelected, IsDeleted, IsAdded,
            // IsStatusChanged, IsCalculated) and three code members are ignored. They therefore
            // start at their defaults on every model mapped from an entity.
            cfg.CreateMap<EvaluationTypeCategory, EvaluationTypeCategoryModel>()
                .ForMember(p => p.IsSelected, options => options.Ignore())
                .ForMember(p => p.IsDeleted, options => options.Ignore())
                .ForMember(p => p.IsAdded, options => options.Ignore())
                .ForMember(p => p.IsStatusChanged, options => options.Ignore())
                .ForMember(p => p.DepartmentEvaluationCode, options => options.Ignore())
                .ForMember(p => p.CalculationMethodCode, options => options.Ignore())
                .ForMember(p => p.IsCalculated, options => options.Ignore())
                .ForMember(p => p.CategoryTypeCode, options => options.Ignore());

            // The EvaluationType and AppraisalCategory navigations are ignored when mapping from
            // the model.
            cfg.CreateMap<EvaluationTypeCategoryElementModel, EvaluationTypeCategoryElement>()
                .ForMember(p => p.EvaluationType, options => options.Ignore())
                .ForMember(p => p.AppraisalCategory, options => options.Ignore());
            // IsSelected is set to the constant true for every entity mapped. For example, mapping
            // five stored rows gives five models, each with IsSelected true, whatever the entity
            // holds.
            cfg.CreateMap<EvaluationTypeCategoryElement, EvaluationTypeCategoryElementModel>()
                .ForMember(p => p.IsSelected, options => options.MapFrom(src => true));

            // The EvaluationType navigation is ignored, so only the link row's own members are
            // copied.
            cfg.CreateMap<EvaluationTypeEmployeeModel, EvaluationTypeEmployee>()
                .ForMember(p => p.EvaluationType, options => options.Ignore());
            // EmployeeName, GeneralTypeName and IsSelected have no entity source and stay at their
            // defaults.
            cfg.CreateMap<EvaluationTypeEmployee, EvaluationTypeEmployeeModel>()
                .ForMember(p => p.EmployeeName, options => options.Ignore())
                .ForMember(p => p.GeneralTypeName, options => options.Ignore())
                .ForMember(p => p.IsSelected, options => options.Ignore());

            // EvaluationPeriodMonths is mapped from the model's collection, so each month goes
            // through the month map below. EvaluationType, EmployeeEvaluations and the two element
            // collections are ignored.
            cfg.CreateMap<EvaluationPeriodModel, EvaluationPeriod>()
                .ForMember(p => p.EvaluationType, options => options.Ignore())
                .ForMember(p => p.EmployeeEvaluations, options => options.Ignore())
                .ForMember(p => p.EvaluationPeriodMonths, options => options.Ignore())
                .ForMember(p => p.EvaluationPeriodMonths, options => options.MapFrom(p => p.EvaluationPeriodMonths))
                .ForMember(p => p.EvaluationTypeElementCategorys, options => options.Ignore())
                .ForMember(p => p.EvaluationTypeEmployeeElements, options => options.Ignore());
            // EvaluationYear is taken from the related EvaluationType, so that navigation must be
            // populated on the entity for the year to carry a real value. EvaluationPeriodMonths
            // maps each month back through the month map.
            cfg.CreateMap<EvaluationPeriod, EvaluationPeriodModel>()
                .ForMember(p => p.EvaluationTypeName, options => options.Ignore())
                .ForMember(p => p.EvaluationYear, options => options.MapFrom(p => p.EvaluationType.EvaluationYear))
                .ForMember(p => p.EvaluationPeriodName, options => options.Ignore())
                .ForMember(p => p.EvaluationPeriodMonths, options => options.Ignore())
                .ForMember(p => p.EvaluationPeriodMonths, options => options.MapFrom(p => p.EvaluationPeriodMonths));
            // Plain name-matched month map, used by the period maps for their
            // EvaluationPeriodMonths collection.
            cfg.CreateMap<EvaluationPeriodMonth, EvaluationPeriodMonthModel>();
            // The EvaluationPeriod back-reference is ignored, so months mapped as part of a period
            // do not create a second period object.
            cfg.CreateMap<EvaluationPeriodMonthModel, EvaluationPeriodMonth>()
                .ForMember(p => p.EvaluationPeriod, options => options.Ignore());

            // The EvaluationType navigation is ignored when mapping a department evaluation from
            // its model.
            cfg.CreateMap<DepartmentEvaluationModel, DepartmentEvaluation>()
                .ForMember(p => p.EvaluationType, options => options.Ignore());
            // EvaluationTypeName is ignored, so it is not flattened from the navigation and stays
            // at its default.
            cfg.CreateMap<DepartmentEvaluation, DepartmentEvaluationModel>()
                .ForMember(p => p.EvaluationTypeName, options => options.Ignore());

            // The four related sets are ignored, so a category built from a model carries only its
            // own members and none of its items or promotion statuses.
            cfg.CreateMap<EmployeeEvaluationCategoryModel, EmployeeEvaluationCategory>()
                .ForMember(p => p.EmployeeEvaluations, options => options.Ignore())
                .ForMember(p => p.AppraisalCategories, options => options.Ignore())
                .ForMember(p => p.EmployeeEvaluationItems, options => options.Ignore())
                .ForMember(p => p.EvaluationItemPromotionStatus, options => options.Ignore());
            // AppraisalCategoryName, CategoryPercentage and CommentCount are not mapped. They keep
            // their defaults on every category model mapped from an entity.
            cfg.CreateMap<EmployeeEvaluationCategory, EmployeeEvaluationCategoryModel>()
                .ForMember(p => p.AppraisalCategoryName, options => options.Ignore())
                .ForMember(p => p.CategoryPercentage, options => options.Ignore())
                .ForMember(p => p.CommentCount, options => options.Ignore());

            // EmployeeEvaluationCategories is mapped from the model's collection using the
            // category map above. That map ignores each category's own items, so the mapping stops
            // one level below the evaluation.
            cfg.CreateMap<EmployeeEvaluationModel, EmployeeEvaluation>()
                .ForMember(p => p.EvaluationType, options => options.Ignore())
                .ForMember(p => p.EvaluationPeriod, options => options.Ignore())
                .ForMember(p => p.EmployeeEvaluationCategories, options => options.Ignore())
                .ForMember(p => p.EmployeeEvaluationCategories, options => options.MapFrom(p => p.EmployeeEvaluationCategories));
            // Categories map down through the category map. The employee, organisation and period
            // names, the current unit codes, IsSelected and the period dates are ignored and stay
            // at their defaults.
            cfg.CreateMap<EmployeeEvaluation, EmployeeEvaluationModel>()
                .ForMember(p => p.EmployeeName, options => options.Ignore())
                .ForMember(p => p.EmployeeEvaluationCategories, options => options.MapFrom(p => p.EmployeeEvaluationCategories))
                .ForMember(p => p.EvaluationTypeName, options => options.Ignore())
                .ForMember(p => p.DivisionName, options => options.Ignore())
                .ForMember(p => p.SectionName, options => options.Ignore())
                .ForMember(p => p.DepartmentName, options => options.Ignore())
                .ForMember(p => p.PeriodFromDate, options => options.Ignore())
                .ForMember(p => p.PeriodToDate, options => options.Ignore())
                .ForMember(p => p.PositionName, options => options.Ignore())
                .ForMember(p => p.LevelName, options => options.Ignore())
                .ForMember(p => p.IsSelected, options => options.Ignore())
                .ForMember(p => p.CurrentDivisionCode, options => options.Ignore())
                .ForMember(p => p.CurrentDepartmentCode, options => options.Ignore())
                .ForMember(p => p.CurrentSectionCode, options => options.Ignore());

            // The category and element navigations are ignored, so an item built from a model
            // carries only members matched by name.
            cfg.CreateMap<EmployeeEvaluationItemModel, EmployeeEvaluationItem>()
                .ForMember(p => p.EmployeeEvaluationCategory, options => options.Ignore())
                .ForMember(p => p.AppraisalElement, options => options.Ignore());
            // Names, SortNumber, group and category codes and the IsDisable and IsFromManger flags
            // have no entity source here and stay at their defaults.
            cfg.CreateMap<EmployeeEvaluationItem, EmployeeEvaluationItemModel>()
                .ForMember(p => p.AppraisalElementName, options => options.Ignore())
                .ForMember(p => p.AppraisalCategoryName, options => options.Ignore())
                .ForMember(p => p.AppraisalElementDescName, options => options.Ignore())
                .ForMember(p => p.SortNumber, options => options.Ignore())
                .ForMember(p => p.AppraisalElementGroupCode, options => options.Ignore())
                .ForMember(p => p.AppraisalCategoryCode, options => options.Ignore())
                .ForMember(p => p.IsDisable, options => options.Ignore())
                .ForMember(p => p.IsFromManger, options => options.Ignore());

            // The EvaluationType back-reference is ignored. This is the map the evaluation-type
            // maps use for EvaluationTypeSetup, so mapping a setup never builds a second type.
            cfg.CreateMap<EvaluationTypeSetupModel, EvaluationTypeSetup>()
                .ForMember(p => p.EvaluationType, options => options.Ignore());
            // Plain map used in the entity-to-model direction of EvaluationTypeSetup.
            cfg.CreateMap<EvaluationTypeSetup, EvaluationTypeSetupModel>();

            // The EvaluationType navigation is ignored; only the row's own members matched by name
            // are copied.
            cfg.CreateMap<EvaluationTypeAllowedEvaluateModel, EvaluationTypeAllowedEvaluate>()
                .ForMember(p => p.EvaluationType, options => options.Ignore());
            cfg.CreateMap<EvaluationTypeAllowedEvaluate, EvaluationTypeAllowedEvaluateModel>();

            // The AppraisalElements collection is ignored, so mapping a group from its model never
            // touches its elements.
            cfg.CreateMap<AppraisalElementGroupModel, AppraisalElementGroup>()
                .ForMember(p => p.AppraisalElements, options => options.Ignore());
            // AppraisalElementGroupName is ignored and stays at its default after mapping.
            cfg.CreateMap<AppraisalElementGroup, AppraisalElementGroupModel>()
                .ForMember(p => p.AppraisalElementGroupName, options => options.Ignore());

            // The SupervisorPrivilegeSection navigation is ignored when mapping from the model.
            cfg.CreateMap<SupervisorPrivilegeEmployeeModel, SupervisorPrivilegeEmployee>()
                .ForMember(p => p.SupervisorPrivilegeSection, options => options.Ignore());
            // IsSelected, EmployeeName and SectionCode have no entity source and stay at their
            // defaults.
            cfg.CreateMap<SupervisorPrivilegeEmployee, SupervisorPrivilegeEmployeeModel>()
                .ForMember(p => p.IsSelected, options => options.Ignore())
                .ForMember(p => p.EmployeeName, options => options.Ignore())
                .ForMember(p => p.SectionCode, options => options.Ignore());

            // No member options, so every member, including any same-named nested member, is
            // matched by name alone.
            cfg.CreateMap<SupervisorPrivilegeSectionModel, SupervisorPrivilegeSection>();
            // IsSelected and SectionName are ignored and stay at their defaults on the mapped
            // model.
            cfg.CreateMap<SupervisorPrivilegeSection, SupervisorPrivilegeSectionModel>()
                .ForMember(p => p.IsSelected, options => options.Ignore())
                .ForMember(p => p.SectionName, options => options.Ignore());

            // The EvaluationType navigation is ignored, so a repeat-dates row built from a model
            // carries only its own members.
            cfg.CreateMap<EvaluationRepeatDatesModel, EvaluationRepeatDates>()
                .ForMember(p => p.EvaluationType, options => options.Ignore());
            cfg.CreateMap<EvaluationRepeatDates, EvaluationRepeatDatesModel>();

            // Plain name-matched map for item comments from model to entity.
            cfg.CreateMap<EvaluationItemCommentModel, EvaluationItemComment>();
            // EmployeeName is ignored and stays at its default on each mapped comment model.
            cfg.CreateMap<EvaluationItemComment, EvaluationItemCommentModel>()
                .ForMember(p => p.EmployeeName, options => options.Ignore());

            // The PromotionStatus and EmployeeEvaluationCategory navigations are ignored, so only
            // the row's own members matched by name are copied.
            cfg.CreateMap<EvaluationItemPromotionStatusModel, EvaluationItemPromotionStatus>()
                .ForMember(p => p.PromotionStatus, options => options.Ignore())
                .ForMember(p => p.EmployeeEvaluationCategory, options => options.Ignore());
            cfg.CreateMap<EvaluationItemPromotionStatus, EvaluationItemPromotionStatusModel>();

            // EvaluationTypeCategories is ignored, so the categories using this setup are not
            // rebuilt from the model.
            cfg.CreateMap<AttendancePointSetupModel, AttendancePointSetup>()
                .ForMember(p => p.EvaluationTypeCategories, options => options.Ignore());
            // The missing-punch exemption and point members and the short and late lists are not
            // filled from the entity. They stay at their defaults after mapping.
            cfg.CreateMap<AttendancePointSetup, AttendancePointSetupModel>()
                .ForMember(p => p.ExemptionMissingFingerEntry, options => options.Ignore())
                .ForMember(p => p.PointMissingFingerEntry, options => options.Ignore())
                .ForMember(p => p.ExemptionMissingFingerExit, options => options.Ignore())
                .ForMember(p => p.PointMissingFingerExit, options => options.Ignore())
                .ForMember(p => p.AttendancePointShortList, options => options.Ignore())
                .ForMember(p => p.AttendancePointLateList, options => options.Ignore());

            // Curve maps in both directions purely by matching names.
            cfg.CreateMap<CurveModel, Curve>();
            cfg.CreateMap<Curve, CurveModel>();               
            // The Curve and Appraisallevel navigations are ignored, so a level built from a model
            // does not carry those objects.
            cfg.CreateMap<CurvedlevelModel, Curvedlevel>()
                .ForMember(p => p.Curve, options => options.Ignore())
                .ForMember(p => p.Appraisallevel, options => options.Ignore());
            cfg.CreateMap<Curvedlevel, CurvedlevelModel>();
            // Plain name-matched map from model to entity for Appraisallevel.
            cfg.CreateMap<AppraisallevelModel, Appraisallevel>();
            // AppraisallevelId, CanUpdate and HandleDifferenceRound are not filled from the entity
            // and stay at their defaults.
            cfg.CreateMap<Appraisallevel, AppraisallevelModel>()
                .ForMember(p => p.AppraisallevelId, options => options.Ignore())
                .ForMember(p => p.CanUpdate, options => options.Ignore())
                .ForMember(p => p.HandleDifferenceRound, options => options.Ignore());
            // Both curve-result types and their detail types map in both directions by name only.
            cfg.CreateMap<EmployeeEvaluationCurveModel, EmployeeEvaluationCurve>();
            cfg.CreateMap<EmployeeEvaluationCurve, EmployeeEvaluationCurveModel>();
            cfg.CreateMap<EmployeeEvaluationCurveDetailsModel, EmployeeEvaluationCurveDetails>();
            cfg.CreateMap<EmployeeEvaluationCurveDetails, EmployeeEvaluationCurveDetailsModel>();
            // Plain name-matched map from model to entity for the annual work incentive.
            cfg.CreateMap<CalculationAnnualWorkIncentiveModel, CalcAnnualWorkIncentive>();
            // The name, level, date and percentage members, the nested list and TrackCode have no
            // entity source here. They keep their defaults on each mapped model.
            cfg.CreateMap<CalcAnnualWorkIncentive, CalculationAnnualWorkIncentiveModel>()
                .ForMember(p => p.EmployeeName, options => options.Ignore())
                .ForMember(p => p.Curvelevel, options => options.Ignore())
                .ForMember(p => p.HiringDate, options => options.Ignore())
                .ForMember(p => p.PerformanceLevel, options => options.Ignore())
                .ForMember(p => p.IncentivePercentage, options => options.Ignore())
                .ForMember(p => p.Percentage, options => options.Ignore())
                .ForMember(p => p.ListCalcAnnualWorkIncentive, options => options.Ignore())
                .ForMember(p => p.AnnualBonusPercentage, options => options.Ignore())
                .ForMember(p => p.TrackCode, options => options.Ignore());
            // Plain name-matched map from model to entity for the annual increase.
            cfg.CreateMap<CalculatingAnnualIncreaseModel, CalculatingAnnualIncrease>();
            // Same pattern as the incentive map: display, percentage and list members are ignored
            // and left at their defaults.
            cfg.CreateMap<CalculatingAnnualIncrease, CalculatingAnnualIncreaseModel>()
                .ForMember(p => p.EmployeeName, options => options.Ignore())
                .ForMember(p => p.Curvelevel, options => options.Ignore())
                .ForMember(p => p.HiringDate, options => options.Ignore())
                .ForMember(p => p.PerformanceLevel, options => options.Ignore())
                .ForMember(p => p.Percentage, options => options.Ignore())
                .ForMember(p => p.ListCalculatingAnnualIncreases, options => options.Ignore())
                .ForMember(p => p.BonusPercentage, options => options.Ignore())
                .ForMember(p => p.TrackCode, options => options.Ignore());

            // Position maps in both directions with no member options.
            cfg.CreateMap<Position, PositionModel>();
            cfg.CreateMap<PositionModel, Position>();

            // The type and period names and the period dates are ignored and stay at their
            // defaults.
            cfg.CreateMap<EvaluationTypeElementCategory, EvaluationTypeElementCategoryModel>()
                .ForMember(p => p.EvaluationTypeName, options => options.Ignore())
                .ForMember(p => p.EvaluationPeriodName, options => options.Ignore())
                .ForMember(p => p.PeriodFromDate, options => options.Ignore())
                .ForMember(p => p.PeriodToDate, options => options.Ignore());
            // The EvaluationPeriod and EvaluationType navigations are ignored, so only the row's
            // own members are copied.
            cfg.CreateMap<EvaluationTypeElementCategoryModel, EvaluationTypeElementCategory>()
                .ForMember(p => p.EvaluationPeriod, options => options.Ignore())
                .ForMember(p => p.EvaluationType, options => options.Ignore());

            // Selection, name, description, target and employee members are ignored and stay at
            // their defaults on each mapped detail model.
            cfg.CreateMap<EvaluationTypeElementCategoryDetail, EvaluationTypeElementCategoryDetailModel>()
                .ForMember(p => p.IsSelected, options => options.Ignore())
                .ForMember(p => p.ElementName, options => options.Ignore())
                .ForMember(p => p.CategoryName, options => options.Ignore())
                .ForMember(p => p.ElementDescription, options => options.Ignore())
                .ForMember(p => p.TargetValue, options => options.Ignore())
                .ForMember(p => p.EmployeeName, options => options.Ignore())
                .ForMember(p => p.EmployeeCode, options => options.Ignore());
            // Plain name-matched map from model to entity for the element category detail.
            cfg.CreateMap<EvaluationTypeElementCategoryDetailModel, EvaluationTypeElementCategoryDetail>();

            // Names, period dates and the employee-opinion members are not filled from the entity.
            // They keep their defaults after mapping.
            cfg.CreateMap<EvaluationTypeEmployeeElement, EvaluationTypeEmployeeElementModel>()
                .ForMember(p => p.EvaluationTypeName, options => options.Ignore())
                .ForMember(p => p.EvaluationPeriodName, options => options.Ignore())
                .ForMember(p => p.EmployeeName, options => options.Ignore())
                .ForMember(p => p.PeriodFromDate, options => options.Ignore())
                .ForMember(p => p.PeriodToDate, options => options.Ignore())
                .ForMember(p => p.NumDaysAllowedForEmpOpinionEvaluation, options => options.Ignore())
                .ForMember(p => p.EmpCanOpinionEvaluation, options => options.Ignore());
            
            // The EvaluationPeriod and EvaluationType navigations are ignored when mapping from
            // the model.
            cfg.CreateMap<EvaluationTypeEmployeeElementModel, EvaluationTypeEmployeeElement>()
                .ForMember(p => p.EvaluationPeriod, options => options.Ignore())
                .ForMember(p => p.EvaluationType, options => options.Ignore());

            // Names, description, target and both actual values are ignored. The model's
            // actual-value members therefore stay at their defaults after mapping from an entity.
            cfg.CreateMap<EvaluationTypeEmployeeElementDetail, EvaluationTypeEmployeeElementDetailModel>()
                .ForMember(p => p.ElementName, options => options.Ignore())
                .ForMember(p => p.CategoryName, options => options.Ignore())
                .ForMember(p => p.ElementDescription, options => options.Ignore())
                .ForMember(p => p.TargetValue, options => options.Ignore())
                .ForMember(p => p.ActualValue, options => options.Ignore())
                .ForMember(p => p.NewActualValue, options => options.Ignore());
            // The AppraisalElement and AppraisalCategory navigations are ignored, so a detail
            // built from a model carries no element or category object.
            cfg.CreateMap<EvaluationTypeEmployeeElementDetailModel, EvaluationTypeEmployeeElementDetail>()
                .ForMember(p => p.AppraisalElement, options => options.Ignore())
                .ForMember(p => p.AppraisalCategory, options => options.Ignore());


            // ElementName, CategoryName and ElementDescription are ignored and stay at their
            // defaults on the mapped model.
            cfg.CreateMap<EvaluationTypeEmployeeElementFinalDetail, EvaluationTypeEmployeeElementFinalDetailModel>()
                .ForMember(p => p.ElementName, options => options.Ignore())
                .ForMember(p => p.CategoryName, options => options.Ignore())
                .ForMember(p => p.ElementDescription, options => options.Ignore());
            // Same navigation rule as the other detail maps: only the row's own members matched by
            // name are copied.
            cfg.CreateMap<EvaluationTypeEmployeeElementFinalDetailModel, EvaluationTypeEmployeeElementFinalDetail>()
                .ForMember(p => p.AppraisalElement, options => options.Ignore())
                .ForMember(p => p.AppraisalCategory, options => options.Ignore());

            // EmployeeName is ignored and stays at its default on the mapped model.
            cfg.CreateMap<TimeAttendanceEvaluation, TimeAttendanceEvaluationModel>()
                .ForMember(p => p.EmployeeName, options => options.Ignore());
            // Plain name-matched map back to the attendance evaluation entity.
            cfg.CreateMap<TimeAttendanceEvaluationModel, TimeAttendanceEvaluation>();
        }
    }
}
