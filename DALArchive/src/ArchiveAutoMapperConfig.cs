/*
 * Registers two-way AutoMapper maps between the archive entities and their Models.Archive view
 * models on a configuration expression supplied by the caller. Most model-to-entity maps ignore
 * navigation properties, so mapping fills only scalar and key columns and does not build related
 * entities. The exception is FileModel to Arc_File, which maps its tag links. Entity-to-model maps
 * ignore display and lookup fields, which are left at their defaults for the caller to fill after
 * mapping.
 */
namespace DAL.Archive
{
    public static class ArchiveAutoMapperConfig
    {
        public static void Configure(AutoMapper.IMapperConfigurationExpression cfg)
        {
                // Every folder navigation is ignored, so a mapped folder carries FolderCode,
                // ParentID and the other columns but no children, files or privileges.
                cfg.CreateMap<Models.Archive.FolderModel, Arc_Folder>()
                .ForMember(p => p.Arc_File, options => options.Ignore())
                .ForMember(p => p.SecurityUser, options => options.Ignore())
                .ForMember(p => p.Arc_SubFolders, options => options.Ignore())
                .ForMember(p => p.Arc_ParentFolder, options => options.Ignore())
                .ForMember(p => p.Arc_FolderPrivilege, options => options.Ignore());

            // The privilege lists and AddFolderPrivilege are ignored, so they keep their defaults
            // after mapping and must be filled by the caller.
            cfg.CreateMap<Arc_Folder, Models.Archive.FolderModel>()
                 .ForMember(p => p.privilegeGroupLst, options => options.Ignore())
                 .ForMember(p => p.privilegeUserLst, options => options.Ignore())
                .ForMember(p => p.AddFolderPrivilege, options => options.Ignore());


                // The tag links are mapped: a new file's tags are inserted with it
                // (AddWithIdentity); Edit replaces them itself and copies scalars only.
                cfg.CreateMap<Models.Archive.FileModel, Arc_File>()
                .ForMember(p => p.Arc_Folder, options => options.Ignore());
    

                // Buttons, anchors, tag names, the folder flags and UserCode are ignored, so a
                // mapped FileModel holds only the file's own columns and needs these view fields
                // set afterwards.
                cfg.CreateMap<Arc_File, Models.Archive.FileModel>()
                .ForMember(p => p.IsFolder, options => options.Ignore())
                .ForMember(p => p.EditButton, options => options.Ignore())
                .ForMember(p => p.DeleteButton, options => options.Ignore())
                .ForMember(p => p.EditButtonSrch, options => options.Ignore())
                .ForMember(p => p.DeleteButtonSrch, options => options.Ignore())
                .ForMember(p => p.NavigationAnchor, options => options.Ignore())
                .ForMember(p => p.NavigationAnchorTooltip, options => options.Ignore())
                .ForMember(p => p.Tages, options => options.Ignore())
                .ForMember(p => p.ViewFolder, options => options.Ignore())
                .ForMember(p => p.EditFolder, options => options.Ignore())
                .ForMember(p => p.UserCode, options => options.Ignore())
                ;

          
             
            // UserName and DelegationName are ignored and left for the caller to fill. The reverse
            // map needs no ignores because Arc_Delegation has only scalar columns.
            cfg.CreateMap<Arc_Delegation, Models.Archive.Arc_DelegationModel>()
                .ForMember(p => p.UserName, options => options.Ignore())
                .ForMember(p => p.DelegationName, options => options.Ignore());
            cfg.CreateMap<Models.Archive.Arc_DelegationModel, Arc_Delegation>();

            cfg.CreateMap<Arc_Tages, Models.Archive.TageModel>();
            // Arc_FileTages is ignored, so mapping a tag does not carry any file links.
            cfg.CreateMap<Models.Archive.TageModel, Arc_Tages>()
                .ForMember(p => p.Arc_FileTages, options => options.Ignore());

            cfg.CreateMap<Arc_FileTages, Models.Archive.FileTageModel>();
            // Both navigations are ignored, so the link is set only through FileCode and TageCode.
            cfg.CreateMap<Models.Archive.FileTageModel, Arc_FileTages>()
                .ForMember(p => p.Arc_File, options => options.Ignore())
                .ForMember(p => p.Arc_Tages, options => options.Ignore());

            cfg.CreateMap<Arc_FolderPrivilege, Models.Archive.FolderPrivilegeModel>()
                .ForMember(p => p.UserGroupName, options => options.Ignore())
                .ForMember(p => p.IsSelected, options => options.Ignore());

            // Ignoring the detail collection means the mapped privilege entity carries no per-user
            // rows.
            cfg.CreateMap<Models.Archive.FolderPrivilegeModel, Arc_FolderPrivilege>()
                .ForMember(p => p.Arc_Folder, options => options.Ignore())
                .ForMember(p => p.SecurityGroup, options => options.Ignore())
                .ForMember(p => p.Arc_FolderPrivilegeDetail, options => options.Ignore());

      
            // The name fields, IsSelected and UserGroupCode are ignored. UserGroupCode belongs to
            // the parent privilege and has no column on the detail row.
            cfg.CreateMap<Arc_FolderPrivilegeDetail, Models.Archive.FolderPrivilegeDetailModel>()
                .ForMember(p => p.UserName, options => options.Ignore())
                .ForMember(p => p.IsSelected, options => options.Ignore())
                .ForMember(p => p.GroupUserName, options => options.Ignore())
                .ForMember(p => p.UserGroupCode, options => options.Ignore());

            cfg.CreateMap<Models.Archive.FolderPrivilegeDetailModel, Arc_FolderPrivilegeDetail>()
                .ForMember(p => p.Arc_FolderPrivilege, options => options.Ignore())
                .ForMember(p => p.SecurityUser, options => options.Ignore());
        }
    }
}
