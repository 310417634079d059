namespace ERPWeb.Areas.Archive.Controllers
{
    /// <summary>
    /// Privilege ids of the archive's settings screens, in the archive's 9000 range; the delegation
    /// (9033 to 9036) and tag (9039 to 9043) ids are the ones their web-service screens name as numbers.
    /// </summary>
    public enum ArchivePrivileges
    {
        ModuleAdmin = 9010,
        ArchiveAdmin = 9011,
        ArcSaveEmployeeStorageSize = 9012,
        ArcDocumentType = 9018,
        ArcNewDocType = 9019,
        ArcEditDocType = 9020,
        ArcDeleteDocType = 9021,
        ArcSaveDocType = 9022,
        ArchivingPermissions = 9033,
        SaveArcDelegation = 9034,
        EditArcDelegation = 9035,
        DeleteArcDelegation = 9036,
        ArcTage = 9039,
        ArcNewTage = 9040,
        ArcEditTage = 9041,
        ArcDeleteTage = 9042,
        ArcSaveTage = 9043
    }
}
