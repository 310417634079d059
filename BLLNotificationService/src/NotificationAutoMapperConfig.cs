/*
 * Registers AutoMapper maps between the notification service's data-layer entities and their model
 * classes, with a map in each direction for every pair. The caller passes in the configuration
 * expression from its own mapper setup, so these maps exist only once Configure has run on it.
 * Members are copied by matching names. Ignore leaves a destination member at its default or
 * existing value, which keeps navigation properties and screen-only fields out of the copy.
 */
using AutoMapper;
using System.Net.Mail;



namespace BLL.NotificationService
{
    public static class NotificationAutoMapperConfig
    {
        /// <summary>
        /// DAL to Model and vica versa
        /// </summary>
        public static void Configure(IMapperConfigurationExpression cfg)
        {           
            // Model to DAL
            cfg.CreateMap<Models.NotificationService.NotificationTemplateModel, DAL.NotificationService.NotificationTemplate>()
                .ForMember(p => p.NotificationTemplateType, options => { options.Ignore(); });

            // Ignoring the name turns off AutoMapper flattening, which could otherwise fill it
            // from a NotificationTemplateType.Name source member, so callers must set the name
            // themselves.
            cfg.CreateMap<DAL.NotificationService.NotificationTemplate, Models.NotificationService.NotificationTemplateModel>()
                .ForMember(p => p.NotificationTemplateTypeName, options => { options.Ignore(); });

            // The flag and test-send fields exist only on the model, so after loading an entity
            // they hold their defaults (false or null) until the caller sets them.
            cfg.CreateMap<DAL.NotificationService.NotificationTemplateType, Models.NotificationService.NotificationTemplateTypeModel>()
                .ForMember(p => p.NotificationTemplate, options => { options.Ignore(); })
                .ForMember(p => p.IsApply, options => { options.Ignore(); })
                .ForMember(p => p.TestSendEmailTo, options => { options.Ignore(); })
                .ForMember(p => p.TestSendWhatsApp, options => { options.Ignore(); })
                .ForMember(p => p.TestSendNotification, options => { options.Ignore(); });

            // The three collections are ignored so that mapping a model onto a tracked entity
            // leaves its child rows untouched.
            cfg.CreateMap<Models.NotificationService.NotificationTemplateTypeModel, DAL.NotificationService.NotificationTemplateType>()
                .ForMember(p => p.NotificationRecieverDetails, options => { options.Ignore(); })
                .ForMember(p => p.NotificationTemplates, options => { options.Ignore(); })
                .ForMember(p => p.NotificationFlags, options => { options.Ignore(); });


            // Both navigation properties are skipped, while their key members, if present, still
            // copy by name.
            cfg.CreateMap<Models.NotificationService.NotificationRecieverDetailModel, DAL.NotificationService.NotificationRecieverDetail>()
                .ForMember(p => p.NotificationTemplateType, options => { options.Ignore(); }).ForMember(p => p.NotificationUserType, options => { options.Ignore(); });

            // With no Ignore calls, every model member is filled only where the entity has a
            // member of the same name.
            cfg.CreateMap<DAL.NotificationService.NotificationRecieverDetail, Models.NotificationService.NotificationRecieverDetailModel>();


            // Month and the user navigations are not written, so only plain columns, including any
            // user id fields, are copied.
            cfg.CreateMap<Models.NotificationService.NotifPaySlipModel, DAL.NotificationService.NotifPaySlip>().ForMember(p => p.Month, options => { options.Ignore(); })
                .ForMember(p => p.CreatedByUser, options => { options.Ignore(); })
                .ForMember(p => p.ModifiedByUser, options => { options.Ignore(); });

            // Display names, resend and password options, and the group and employee selections
            // are model-only inputs, and they come back empty from an entity.
            cfg.CreateMap<DAL.NotificationService.NotifPaySlip, Models.NotificationService.NotifPaySlipModel>().ForMember(p => p.CreatedByName, options => { options.Ignore(); })
                .ForMember(p => p.ModifiedByName, options => { options.Ignore(); })
                .ForMember(p => p.Resend, options => { options.Ignore(); })
                .ForMember(p => p.PasswordProtection, options => { options.Ignore(); })
                .ForMember(p => p.ListSectionCode, options => { options.Ignore(); })
                .ForMember(p => p.ListGroupCode, options => { options.Ignore(); })
                .ForMember(p => p.GroupCodes, options => { options.Ignore(); })
                .ForMember(p => p.LstEmployees, options => { options.Ignore(); })
                .ForMember(p => p.EmployeeType, options => { options.Ignore(); });

            cfg.CreateMap<Models.NotificationService.NotifEmployeesGroupModel, DAL.NotificationService.NotifEmployeesGroup>();


            // The section code list stays empty after mapping and must be filled by the caller.
            cfg.CreateMap<DAL.NotificationService.NotifEmployeesGroup, Models.NotificationService.NotifEmployeesGroupModel>()
                .ForMember(p => p.ListSectionCode, options => { options.Ignore(); });


            cfg.CreateMap<Models.NotificationService.NotifEmployeesGroupDetailsModel, DAL.NotificationService.NotifEmployeesGroupDetail>();

            // The employee name, e-mail and selection flag are not on the entity row, so a caller
            // that needs them must fill them in.
            cfg.CreateMap<DAL.NotificationService.NotifEmployeesGroupDetail, Models.NotificationService.NotifEmployeesGroupDetailsModel>()
                .ForMember(p => p.EmployeeName, options => { options.Ignore(); })
                .ForMember(p => p.EMail, options => { options.Ignore(); })
                .ForMember(p => p.IsSelected, options => { options.Ignore(); });







            cfg.CreateMap<DAL.NotificationService.NotifVactionDue, Models.NotificationService.NotifVactionDueModel>()
                .ForMember(p => p.NotifVactionDueDetailModel, options => { options.Ignore(); })
                .ForMember(p => p.CreatedByName, options => { options.Ignore(); })
                .ForMember(p => p.ModifiedByName, options => { options.Ignore(); })
                .ForMember(p => p.Resend, options => { options.Ignore(); })
                .ForMember(p => p.PasswordProtection, options => { options.Ignore(); })
                .ForMember(p => p.ListSectionCode, options => { options.Ignore(); })
                .ForMember(p => p.ListGroupCode, options => { options.Ignore(); })
                .ForMember(p => p.GroupCodes, options => { options.Ignore(); })
                .ForMember(p => p.LstEmployees, options => { options.Ignore(); })
                .ForMember(p => p.EmployeeType, options => { options.Ignore(); });


            // The period and user navigations and the detail collection are ignored, so saving a
            // model changes only the header row. Details go through their own map.
            cfg.CreateMap<Models.NotificationService.NotifVactionDueModel, DAL.NotificationService.NotifVactionDue>().ForMember(p => p.Period1, options => { options.Ignore(); })
               .ForMember(p => p.SecurityUser, options => { options.Ignore(); })
               .ForMember(p => p.SecurityUser1, options => { options.Ignore(); })
               .ForMember(p => p.Period2, options => { options.Ignore(); })
               .ForMember(p => p.NotifVactionDueDetails, options => { options.Ignore(); });

            // AutoSerial and SectionCode stay at their defaults when a detail entity is loaded.
            cfg.CreateMap<DAL.NotificationService.NotifVactionDueDetail, Models.NotificationService.NotifVactionDueDetailModel>()
               .ForMember(p => p.AutoSerial, options => { options.Ignore(); })
               .ForMember(p => p.SectionCode, options => { options.Ignore(); });

            cfg.CreateMap<Models.NotificationService.NotifVactionDueDetailModel, DAL.NotificationService.NotifVactionDueDetail>()
               .ForMember(p => p.Employee, options => { options.Ignore(); })
               .ForMember(p => p.NotifVactionDue, options => { options.Ignore(); });

            cfg.CreateMap<Models.NotificationService.NotificationServiceLogModel, DAL.NotificationService.NotificationServiceLog>();
            // The template type name, employee name and image are display data that the entity
            // does not hold, so they are left unset.
            cfg.CreateMap<DAL.NotificationService.NotificationServiceLog, Models.NotificationService.NotificationServiceLogModel>()
                .ForMember(p => p.NotificationTemplateTypeName, options => { options.Ignore(); })
                .ForMember(p => p.EmployeeName, options => { options.Ignore(); })
                .ForMember(p => p.UserImage, options => { options.Ignore(); });

        }
    }
}
