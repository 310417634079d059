using AutoMapper;
using Models.AdminComm;

namespace BLL.AdminComm
{
    /// <summary>
    /// The maps of the correspondence jobs: the rows they read to the fields their mail templates show
    /// (dates as yyyy-MM-dd). Call it once while building the AutoMapper configuration.
    /// </summary>
    public static class AdminCommAutoMapperConfig
    {
        public static void Configure(IMapperConfigurationExpression cfg)
        {
            cfg.CreateMap<PendingTransactionReply, TransactionFields>()
                .ForMember(p => p.TransactionDate, o => o.MapFrom(s => s.ExportDate.ToString("yyyy-MM-dd")))
                .ForMember(p => p.TransactionKind, o => o.Ignore())
                .ForMember(p => p.Body, o => o.Ignore());

            cfg.CreateMap<PendingEmpTransaction, EmpTransactionFields>()
                .ForMember(p => p.TransactionType, o => o.MapFrom(s => s.TransactionTypeName))
                .ForMember(p => p.PriorityDegree, o => o.MapFrom(s => s.PriorityDegreeName))
                .ForMember(p => p.TransactionDate, o => o.MapFrom(s => s.TransactionDate.ToString("yyyy-MM-dd")));

            cfg.CreateMap<NewUserAuthority, SecurityUserAuthorityFields>()
                .ForMember(p => p.StartDate, o => o.MapFrom(s => s.StartDate.HasValue ? s.StartDate.Value.ToString("yyyy-MM-dd") : string.Empty))
                .ForMember(p => p.EndDate, o => o.MapFrom(s => s.EndDate.HasValue ? s.EndDate.Value.ToString("yyyy-MM-dd") : string.Empty));
        }
    }
}
