namespace DALTATOUtils
{
    /// <summary>
    /// Privilege ids of the personal archive screen (folders and files), in the archive's 9000 range;
    /// saving a folder is 9006, the id the folder save action names as a number.
    /// </summary>
    public enum ArchieveSecurityPermissions
    {
        ArcShow = 9001,
        ArcNewFolder = 9002,
        ArcEditFolder = 9003,
        ArcDelFolder = 9004,
        ArcNewFileVersion = 9005,
        ArcSave = 9006,
        ArcDelFile = 9007,
        ArcScan = 9008
    }
}
