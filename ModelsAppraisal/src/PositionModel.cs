/*
 * Holds a position's code, names and optional salary bounds; the @ prefixes do not change the
 * property names.
 */
#region #USING
#endregion
namespace Models.Appraisal
{
    public class PositionModel
    {
        #region #PROPERTIES

        public string @PositionCode { get; set; }

        public string @Name { get; set; }

        public string @Arabic_Name { get; set; }

        public double? @MaximumSalary { get; set; }

        public double? @MinimumSalary { get; set; }

        #endregion
    }
}
