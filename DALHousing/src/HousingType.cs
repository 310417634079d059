namespace DAL.Housing
{
    using System;

    /// <summary>
    /// A kind of housing given to employees.
    /// </summary>
    public partial class HousingType
    {
        public int HousingTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
