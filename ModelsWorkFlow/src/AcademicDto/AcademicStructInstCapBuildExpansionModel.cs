/*
 * Describes one expansion activity by its title and three navigation objects, with no separate
 * code members.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.AcademicDto
{
    public class AcademicStructInstCapBuildExpansionModel
    {
        public string Title { get; set; }
        public AcademicActivityTypeModel ActivityTypeCodeNavigation { get; set; }
        public AcademicCommitteeAuthorizationModel AuthorizationCodeNavigation { get; set; }
        public AcademicExpansionItemModel ExpansionItemCodeNavigation { get; set; }
        /// <summary>
        /// The two upload members hold text, such as a path or name, not the file content.
        /// </summary>
        public string UploadInternalAprovalDecree { get; set; }
        public string UploadExternalApprovalDecree { get; set; }
    }
}
