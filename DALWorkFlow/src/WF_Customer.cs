namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_Customer
    {
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
