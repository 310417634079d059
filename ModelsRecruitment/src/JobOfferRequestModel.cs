using System;
using System.Collections.Generic;

namespace Models.Recruitment
{
    public class JobOfferRequestModel
    {
    }
}
