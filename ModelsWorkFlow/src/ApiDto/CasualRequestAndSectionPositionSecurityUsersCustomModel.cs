using System;
using System.Collections.Generic;
using Models.Common;
using Models.Personal;
using Models.Personal.PersonalApi;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// A casual request with the sections, positions and users of the location, for its details page.
    /// </summary>
    public class CasualRequestAndSectionPositionSecurityUsersCustomModel
    {
        public ApiCasualRequestModel CasualRequestNavigation { get; set; }
        public List<SectionModel> SectionNavigation { get; set; }
        public List<PositionModel> PositionNavigation { get; set; }
        public List<SecurityUserModel> SecurityUserNavigation { get; set; }
    }
}
