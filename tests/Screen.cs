using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.UserPanel;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UID08022A.Tests
{
    /// <summary>
    /// A fresh database built from src/Database for each test, named by IXLELIN_DB, and the
    /// screen run the way the page host and UID08022AUI.Process run it.
    /// </summary>
    public class Screen : IDisposable
    {
        public readonly string DbFile = Path.Combine(Path.GetTempPath(), "uid08022a-" + Guid.NewGuid().ToString("N") + ".db");

        public Screen()
        {
            string cFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database");
            Sql(File.ReadAllText(Path.Combine(cFolder, "schema.sql")) + File.ReadAllText(Path.Combine(cFolder, "data.sql")));
            Environment.SetEnvironmentVariable("IXLELIN_DB", DbFile);
        }

        public void Dispose()
        {
            File.Delete(DbFile);
        }

        /// <summary>Runs SQL with its values bound as @0, @1, ...</summary>
        public object Sql(string cSql, params object[] arrValues)
        {
            using (SqliteConnection oConnection = new SqliteConnection("Data Source=" + DbFile))
            {
                oConnection.Open();
                using (SqliteCommand oCommand = new SqliteCommand(cSql, oConnection))
                {
                    for (int i = 0; i < arrValues.Length; i++) oCommand.Parameters.Add(new SqliteParameter("@" + i, arrValues[i]));
                    return oCommand.ExecuteScalar();
                }
            }
        }

        /// <summary>One request to the page, as the .ashx handler serves it; returns the HTML.</summary>
        public string Page(string cQuery)
        {
            StringWriter oOutput = new StringWriter();
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/UID08022A.ashx", cQuery), new HttpResponse(oOutput));
            UID08022AUI oAction = new UID08022AUI();
            oAction.OnInit(HttpContext.Current);
            oAction.Process();
            oAction.Render(new HtmlTextWriter(HttpContext.Current.Response.Output));
            return oOutput.ToString();
        }

        /// <summary>A post-back of the shipped user's page with the event, the view status it leads to and the field values.</summary>
        public string Post(string cEventArgs, string cEventStatus, string cFields, string cLiveBlock = "LB0001")
        {
            return Page("ZZLiveBlock=" + cLiveBlock + "&IsPostBack=YES&ZZEventArgs=" + Uri.EscapeDataString(cEventArgs)
                + "&ZZEventStatus=" + cEventStatus + "&" + cFields);
        }

        /// <summary>The value a page shows in the named input.</summary>
        public static string Field(string cPage, string cName)
        {
            Match oMatch = Regex.Match(cPage, "name=\"" + Regex.Escape(cName) + "\" value=\"([^\"]*)\"");
            return oMatch.Success ? System.Web.HttpUtility.HtmlDecode(oMatch.Groups[1].Value) : null;
        }

        /// <summary>The exceptions a page shows, as "name: code value".</summary>
        public static string[] Exceptions(string cPage)
        {
            return Regex.Matches(cPage, "<li>(.*?)</li>").Cast<Match>().Select(m => m.Groups[1].Value.Trim()).ToArray();
        }

        /// <summary>The receipt numbers the grid lists.</summary>
        public static string[] Grid(string cPage)
        {
            return Regex.Matches(cPage, "</button></td><td>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        /// <summary>The model set up as UID08022AUI.Process sets it up, for the shipped user.</summary>
        public UID08022AM Model(string cLOGON_ID = "ADMIN")
        {
            UID08022AM oModel = new UID08022AM();
            oModel.Trans = new StreamContext(DbFile) { Writeable = true };
            oModel.ZZLiveBlock = "LB0001";
            oModel.ZZLOGON_ID = cLOGON_ID;
            oModel.Initialize();
            return oModel;
        }
    }
}
