using System;

namespace Models.Base
{
    /// <summary>
    /// Who created or last changed a record, and when (Gregorian and Hijri).
    /// </summary>
    public class CreateModifyModel
    {
        /// <summary>
        /// Which audit fields FillAuditProperty fills. Several names mean the same choice.
        /// </summary>
        public enum FillOptions
        {
            Create = 1,
            Add = Create,
            InsertOptions = Create,
            Modify = 2,
            Edit = Modify,
            ModificationProps = Modify,
            AddEditDate = Modify,
            EditOptions = Modify,
            CreateModify = 3
        }

        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }

        /// <summary>
        /// Fills the create fields, the modify fields or both with the given time and user.
        /// When an existing audit is passed it is updated and returned, so its other fields are kept.
        /// </summary>
        public static CreateModifyModel FillAuditProperty(DateTime date, string dateHijri, int userCode, FillOptions fillOptions, CreateModifyModel model = null)
        {
            model = model ?? new CreateModifyModel();
            if (fillOptions == FillOptions.Create || fillOptions == FillOptions.CreateModify)
            {
                model.CreationDate = date;
                model.CreationDateHijri = dateHijri;
                model.CreatedBy = userCode;
            }
            if (fillOptions == FillOptions.Modify || fillOptions == FillOptions.CreateModify)
            {
                model.ModificationDate = date;
                model.ModificationDateHijri = dateHijri;
                model.ModifiedBy = userCode;
            }
            return model;
        }
    }
}
