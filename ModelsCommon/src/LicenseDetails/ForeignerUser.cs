using System;
using System.Collections.Generic;

namespace Models.Common.LicenseDetails
{
    public class ForeignerUser
    {

    }
}
