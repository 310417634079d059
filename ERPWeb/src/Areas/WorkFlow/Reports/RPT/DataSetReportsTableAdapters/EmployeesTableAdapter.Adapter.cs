namespace ERPWeb.Areas.WorkFlow.Reports.RPT.DataSetReportsTableAdapters {
    /// <summary>
    /// The connection and the data adapter of the Employees table adapter, on the current branch's
    /// database; InitAdapter builds the adapter's commands on first use.
    /// </summary>
    public partial class EmployeesTableAdapter {
        private global::System.Data.SqlClient.SqlDataAdapter _adapter;

        private global::System.Data.SqlClient.SqlConnection _connection;

        protected internal global::System.Data.SqlClient.SqlDataAdapter Adapter {
            get {
                if ((this._adapter == null)) {
                    this.InitAdapter();
                }
                return this._adapter;
            }
        }

        internal global::System.Data.SqlClient.SqlConnection Connection {
            get {
                if ((this._connection == null)) {
                    this._connection = new global::System.Data.SqlClient.SqlConnection(global::DALTATOWeb.Helper.AppBranchProperties.BranchAppConnection);
                }
                return this._connection;
            }
        }
    }
}
