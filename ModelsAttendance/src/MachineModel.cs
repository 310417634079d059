namespace Models.Attendance
{
    /// <summary>
    /// A fingerprint machine; a MachineCode marks an existing machine.
    /// </summary>
    public class MachineModel : global::Models.Base.IAuditModel
    {
        public int? MachineCode { get; set; }

        public string Name { get; set; }

        public int Audit_CreatedBy { get; set; }

        public System.DateTime Audit_CreationDate { get; set; }

        public int? Audit_ModifiedBy { get; set; }

        public System.DateTime? Audit_ModificationDate { get; set; }
    }
}
