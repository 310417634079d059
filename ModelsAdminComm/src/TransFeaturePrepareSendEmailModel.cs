/*
 * Data for preparing an email: a template string and the authorities it can go to.
 */
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransFeaturePrepareSendEmailModel
    {
        public string EmailTemplate { get; set; }
        public List<AuthorityModel> AuthorityList { get; set; }
    }
}
