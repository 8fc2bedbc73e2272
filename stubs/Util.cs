// Stand-in for the framework's Ixlelin.Framework.Util helpers the screen calls: emptiness,
// Base64, request values, the database setting, tracing, date conversion, name/value sets.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    public static class Util
    {
        public static bool IsNullOrEmpty(string cValue)
        {
            return string.IsNullOrEmpty(cValue);
        }

        /// <summary>DateTime.MinValue counts as empty.</summary>
        public static bool IsNullOrEmpty(DateTime dValue)
        {
            return dValue == DateTime.MinValue;
        }
    }

    public static class ZZGeneral
    {
        public static string Base64Encoder(string cValue)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(cValue ?? ""));
        }

        /// <summary>A value of the current request, "" when it has none.</summary>
        public static string XRequest(string cName)
        {
            return HttpContext.Current == null ? "" : XRequest(HttpContext.Current.Request, cName);
        }

        internal static string XRequest(HttpRequest oRequest, string cName)
        {
            return oRequest[cName] ?? "";
        }

        /// <summary>
        /// The database file: the environment variable IXLELIN_DB (the tests' setting), else
        /// the appSetting "DbName" (Web.config); a relative path is taken from the application's folder.
        /// </summary>
        public static string DbName()
        {
            string cDbName = Environment.GetEnvironmentVariable("IXLELIN_DB");
            if (string.IsNullOrEmpty(cDbName)) cDbName = ConfigurationManager.AppSettings["DbName"] ?? "";
            return cDbName == "" ? "" : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, cDbName);
        }
    }

    /// <summary>Writes to standard error: errors always, debug lines once IXLELIN_DEBUG_LOG is set.</summary>
    public static class ZZTrace
    {
        public static bool IXLELIN_DEBUG_LOG;

        public static void Debug(string cFile, string cMessage)
        {
            if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine("DEBUG " + cFile + ": " + cMessage);
        }

        public static void Error(string cFile, object oError)
        {
            Console.Error.WriteLine("ERROR " + cFile + ": " + oError);
        }
    }

    /// <summary>Dates are written yyyy-MM-dd (with the time for ToDateTimeString); empty is DateTime.MinValue.</summary>
    public class XConvert
    {
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }

        public string ToString(string cValue)
        {
            return cValue ?? "";
        }

        public string ToString(DateTime dValue)
        {
            return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>An empty or unreadable text gives DateTime.MinValue.</summary>
        public DateTime ToDateTime(string cValue)
        {
            DateTime dValue;
            return DateTime.TryParse(cValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out dValue) ? dValue : DateTime.MinValue;
        }

        public string ToDateTimeString(DateTime dValue)
        {
            return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>A set of named values; a missing name reads as "", 0 or false.</summary>
    public class VContexts
    {
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        internal VContexts()
        {
        }

        internal VContexts(string[] arrNames, object[] arrRow)
        {
            for (int i = 0; i < arrNames.Length; i++) Values[arrNames[i]] = Convert.ToString(arrRow[i], CultureInfo.InvariantCulture);
        }

        public string getValue(string cName)
        {
            string cValue;
            return Values.TryGetValue(cName, out cValue) && cValue != null ? cValue : "";
        }

        public int getInteger(string cName)
        {
            int nValue;
            return int.TryParse(getValue(cName), NumberStyles.Integer, CultureInfo.InvariantCulture, out nValue) ? nValue : 0;
        }

        public bool getBoolean(string cName)
        {
            return IsTrue(getValue(cName));
        }

        internal static bool IsTrue(string cValue)
        {
            return new[] { "Y", "YES", "TRUE", "1" }.Contains(cValue.Trim().ToUpperInvariant());
        }

        /// <summary>The same form Spliter reads: Base64 "name=value" pieces joined by '|'.</summary>
        public override string ToString()
        {
            return string.Join("|", Values.Select(v => ZZGeneral.Base64Encoder(v.Key + "=" + v.Value)));
        }
    }

    /// <summary>Splits "name=value" pairs (Separator between pairs, Separatorb inside one).</summary>
    public class Spliter
    {
        private readonly string _Text;
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public Spliter(string cText)
        {
            _Text = cText ?? "";
        }

        public char Separator { get; set; }
        public char Separatorb { get; set; }
        public bool DecodeBase64 { get; set; }

        public void Split()
        {
            foreach (string cPiece in _Text.Split(Separator))
            {
                string cPair = cPiece;
                if (DecodeBase64)
                {
                    try { cPair = Encoding.UTF8.GetString(Convert.FromBase64String(cPiece)); }
                    catch (FormatException) { continue; }
                }
                int i = cPair.IndexOf(Separatorb);
                if (i > 0) Values[cPair.Substring(0, i)] = cPair.Substring(i + 1);
            }
        }

        public string this[string cName]
        {
            get { string cValue; return Values.TryGetValue(cName, out cValue) ? cValue : ""; }
        }
    }
}
