using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SqlInterfaceTabelNameModel
    {

    }
}
