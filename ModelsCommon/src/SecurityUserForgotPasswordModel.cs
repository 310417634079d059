using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SecurityUserForgotPasswordModel
    {
        public DateTime CreationDate { get; set; }
        public int SecurityUserCode { get; set; }
        public string UserName { get; set; }
        public int VercationCode { get; set; }
    }
}
