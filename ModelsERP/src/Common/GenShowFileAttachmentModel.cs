/*
 * Carries settings for showing a file attachment: label and link column counts, file path, layout
 * flags, branch and folder.
 */
namespace Models.ERP.Common;

public class GenShowFileAttachmentModel
{
    public int LabelColumnCount { get; set; }
    public int LinkColumnCount { get; set; }
    public string? AttachementFilePath { get; set; }
    public bool IsFormGroup { get; set; }
    public bool HideLabel { get; set; }
    public int BranchId { get; set; }
    public string? FolderName { get; set; }
}
