/*
 * Holds division data: code, names, a closed flag, location and manager. The @ prefixes are
 * verbatim identifiers, so @Name is simply Name to code and reflection.
 */
#region #USING
#endregion

namespace Models.Appraisal
{
    public class DivisionModel
    {
        #region #PROPERTIES

        public string @DivisionCode { get; set; }

        public string @Name { get; set; }

        public string @Arabic_Name { get; set; }

        public bool? @Closed { get; set; }

        public int? @MandatoryLocation { get; set; }

        public int? @ManagerCode { get; set; }



        #endregion
    }
}
