namespace Models.BasicData
{
    /// <summary>
    /// A religion of the look-ups; a ReligionCode marks an existing record.
    /// </summary>
    public class ReligionModel
    {
        public int? ReligionCode { get; set; }

        public string Serial { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        public global::Models.Base.CreateModifyModel Audit { get; set; }
    }
}
