/*
 * Plain fields carrying a group, an optional user and template entries.
 */
using Models.AdminComm;
using System.Collections.Generic;

namespace ERPWeb.Areas.AdminComm.Helper;

public class UserAdminTemplatePrivilegeSaveParameters
{
    public int groupId;
    public int? userId;

    public List<SecurityUserTemplateModel> userEmailTemplateLst;
}
