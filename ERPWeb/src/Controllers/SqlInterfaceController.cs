/*
 * Provides an in-browser SQL console. It lists schemas, tables and columns for browsing, runs
 * free-text SQL typed by the user against the application database, renders the resulting rows as
 * a partial view and records each successful query in a history table. RunQuary first applies a
 * text check to update and delete statements. It then executes the text through ADO.NET objects
 * held in instance fields and closes the connection in finally.
 */
using BLL.Base;
using BLL.Common;
using Kendo.Mvc.UI;
using Microsoft.IdentityModel.Tokens;
using Models.Base;
using Models.Common;
using Models.Common.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Data.SqlClient;
using System.Data;
namespace ERPWeb.Controllers
{
	public class SqlInterfaceController : BaseController
	{
        SqlConnection con = new SqlConnection();
        SqlCommand sqlcmd = new SqlCommand();
        SqlDataAdapter da = new SqlDataAdapter();
        DataTable dt = new DataTable();


        #region Functions

        [Audit]
        public ActionResult Index()
		{
			// Only the schema list is loaded up front; tables and columns are fetched later
			// through GetTables and GetColumName.
			if (CheckAuthorization((int)CommonPrivileges.RunQuary))
			{
				SqlInterfaceTabelNameRepository objSqlInterfaceTabelNameRepository = new SqlInterfaceTabelNameRepository(ConnectionString, CurrentLanguage);
				ViewBag.SchemaNames = objSqlInterfaceTabelNameRepository.GetAllSchemas();
				
				return View();
			}
			else
				return View(UnAuthorized);
		}

		[HttpPost]
		public ActionResult GetTables(Int32 schemaId = 1)
		{
			SqlInterfaceTabelNameRepository objSqlInterfaceTabelNameRepository = new SqlInterfaceTabelNameRepository(ConnectionString, CurrentLanguage);

			List<SqlInterfaceTabelNameModel> tabelNameListModel = objSqlInterfaceTabelNameRepository.GetAllTables(schemaId);

			return Json(tabelNameListModel, JsonRequestBehavior.AllowGet);
		}

		[HttpPost]
		public ActionResult GetColumName(string lbxTabelName)
		{
			SqlInterfaceTabelNameRepository objSqlInterfaceTabelNameRepository = new SqlInterfaceTabelNameRepository(ConnectionString, CurrentLanguage);

			List<SqlInterfaceColumnsNameModel> tabelNameListModel = objSqlInterfaceTabelNameRepository.GetCoulmnByTabelName(lbxTabelName);

			return Json(tabelNameListModel, JsonRequestBehavior.AllowGet);
		}

		[HttpPost]
        public ActionResult RunQuary(string textquary)
        {
            if (!CheckAuthorization((int)CommonPrivileges.RunQuary))
                return View(UnAuthorized);

            try
            {
              
                // The checks run on a lowercase copy, but the original text is what gets executed.
                string query = textquary.ToLower();
               
				// Any occurrence of update or delete in the text triggers the check, which then
				// requires a where keyword somewhere in it.
				if (query.Contains("update") || query.Contains("delete"))
				{   
					if (!query.Contains("where"))
						return PartialView("_Error", SqlInterfaceRes.MsgCantRunUpdateQueryWithoutWhere);

					if (query.Contains("="))
					{
						string splitWord = "where";
						// A predicate whose two sides match is refused: the text after the first
						// where is split on '=', and the left side is compared with the first word
						// of the right side. For delete from t where 1=1 this gives " 1" and "1",
						// which are equal after trimming, so the query is rejected.
						var strQuery = query.Split(new string[] { splitWord }, StringSplitOptions.None)[1];
						var parts = strQuery.Split('=');
						var firstWord = parts[0].ToLower();
						var last = parts.Length > 1 ? parts[1].Split(' ')[0].ToLower() : null;
                        if (last != null && firstWord.Trim() == last.Trim())
                            return PartialView("_Error", SqlInterfaceRes.MsgCantRunUpdateQueryWithoutWhere);
					}
				}

                SqlDataReader lobjReader;
                DataTable ldt = new DataTable();

                con.ConnectionString = ConnectionString;
                //Opeining Connection
                con.Open();

                SqlConnectionStringBuilder lobjCni = new SqlConnectionStringBuilder(con.ConnectionString);
                string dbname = lobjCni.InitialCatalog;

                //Creating SQLCommand object
                sqlcmd = new SqlCommand(textquary, con);
                sqlcmd.CommandType = CommandType.Text;
                //Executing SQLCommand
                lobjReader = sqlcmd.ExecuteReader();
                // Load copies the reader's rows into the DataTable, after which the connection is
                // closed.
                ldt.Load(lobjReader);
                con.Close();

				// History is written only after execution succeeds; a failing query goes to the
				// catch and leaves no entry.
				SqlInterfaceHistoryModel lhistoryModel = new SqlInterfaceHistoryModel
				{
					Quary = textquary,
					RunDate = GetClientDateTime(DateTime.UtcNow),
					RunBy = CurrentUser.UserCode,
				};
				SqlInterfaceTabelNameRepository objSqlInterfaceTabelNameRepository = new SqlInterfaceTabelNameRepository(ConnectionString, CurrentLanguage);
				objSqlInterfaceTabelNameRepository.AddSqlInterfaceHistory(lhistoryModel);
				
				return PartialView("_Data", ldt);
            }
            catch (Exception ex)
            {
                
                // Errors, including SQL errors, are shown to the user as the exception message in
                // the _Error partial.
                return PartialView("_Error", ex.Message);
            }
            finally
            {
                // Close runs again here so the connection is also released on the error path;
                // closing an already closed SqlConnection has no effect.
                con.Close();
            }
        }
        #endregion Functions
    }
}
