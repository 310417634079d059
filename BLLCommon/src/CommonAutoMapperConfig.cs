using AutoMapper;
using DAL.Common;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// Registers the maps between the common entities and their models. Call it once while
    /// building the AutoMapper configuration.
    /// </summary>
    public static partial class CommonAutoMapperConfig
    {
        public static void Configure(IMapperConfigurationExpression cfg)
        {
            cfg.CreateMap<ConfigParameter, ConfigParameterModel>();
            cfg.CreateMap<ConfigParameterModel, ConfigParameter>();
            cfg.CreateMap<ConfigCategory, ConfigCategoryModel>();
            cfg.CreateMap<ConfigLookup, ConfigLookupModel>();
            cfg.CreateMap<City, CityModel>()
                .ForMember(p => p.CountryName, options => options.MapFrom(p => p.Country.Name));
            cfg.CreateMap<CityModel, City>()
                .ForMember(p => p.Country, options => options.Ignore());
            cfg.CreateMap<News, NewsModel>();
            cfg.CreateMap<NewsModel, News>();

            // The user's locations carry the main-location flag of their location, which the
            // repositories fill themselves.
            cfg.CreateMap<SecurityUser, SecurityUserModel>()
                .ForMember(p => p.SecurityUserLocations, options => options.Ignore())
                .ForMember(p => p.Employee, options => options.Ignore())
                .ForMember(p => p.SecurityUserFavoriteMenus, options => options.Ignore());
            cfg.CreateMap<SecurityLoginLogModel, SecurityLoginLog>();
            cfg.CreateMap<SecurityUserForgotPassword, SecurityUserForgotPasswordModel>();
            cfg.CreateMap<PasswordPolicy, PasswordPolicyModel>();
            cfg.CreateMap<SystemMenu, SystemMenuModel>();
            cfg.CreateMap<AppModule, AppModuleModel>();
        }
    }
}
