/*
 * Plain fields carrying a location code, group ids and two template codes.
 */
using System.Collections.Generic;

namespace ERPWeb.Areas.AdminComm.Helper;

public class SecurityUserTemplatePrivilegeReadParameters
{
    public int locationCode;
    public List<int> groupIdz;

    public int transactionTemplateCode;
    public int emailTemplateTypeCode;
}
