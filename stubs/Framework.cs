// Stand-in for the framework's Ixlelin.Framework services the screen calls: access and data
// rights, settings, defaults, captions, live blocks (sign-in sessions: no sign-in screen here),
// and the stored queries. All of them read the application database (src/Database).
using System;
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
    /// <summary>Rights on a screen: ACCESS, ADDNEW, UPDATE, DELETE, SECURITY_CODE (table ZZDOCSRIGHT).</summary>
    public class ZZDocsPermission
    {
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }

        public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRIGHT_CODE)
        {
            return Trans.Query("SELECT 1 FROM ZZDOCSRIGHT WHERE UID_CODE = @u AND LOGON_ID = @l AND RIGHT_CODE = @r",
                new Dictionary<string, object> { { "@u", cUID_CODE }, { "@l", cLOGON_ID }, { "@r", cRIGHT_CODE } }).Count > 0;
        }
    }

    /// <summary>
    /// A user's data rights on a table (table ZZDATARIGHT): the security codes stamped on the
    /// rows the user adds, and the codes a row must carry for the user to reach it.
    /// </summary>
    public class ZZDataPermission
    {
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }
        public string TABLE_NAME { get; set; }
        public string ZZLOGON_ID { get; set; }
        public VContexts ACCESS_AUTH = new VContexts();

        /// <summary>Loads the user's rights on TABLE_NAME into ACCESS_AUTH.</summary>
        public void DataAccessRight()
        {
            ACCESS_AUTH = Rights(TABLE_NAME);
        }

        private VContexts Rights(string cTable)
        {
            string[] arrColumns;
            List<object[]> lstRows = Trans.Query("SELECT SECURITY_CODE1, SECURITY_CODE2, SECURITY_CODE3, SECURITY_CODE4, SECURITY_CODE5, SECURITY_CODE6, SECURITY_RIGHT"
                + " FROM ZZDATARIGHT WHERE LOGON_ID = @l AND TABLE_NAME = @t",
                new Dictionary<string, object> { { "@l", ZZLOGON_ID }, { "@t", cTable } }, out arrColumns);
            return lstRows.Count == 0 ? new VContexts() : new VContexts(arrColumns, lstRows[0]);
        }

        /// <summary>
        /// Narrows the condition to the rows whose ZSECURITY_CODE1..6 equal the user's codes on
        /// TABLE_NAME; adds nothing where the user has no rights recorded.
        /// </summary>
        public void AccessCondition(Condition oCondition)
        {
            VContexts oRights = Rights(TABLE_NAME);
            for (int i = 1; i <= 6; i++)
            {
                string cCode = oRights.getValue("SECURITY_CODE" + i);
                if (cCode != "") oCondition.Equals("ZSECURITY_CODE" + i, cCode);
            }
        }

        public void UpdateCondition(Condition oCondition)
        {
            AccessCondition(oCondition);
        }

        public void DeleteCondition(Condition oCondition)
        {
            AccessCondition(oCondition);
        }
    }

    /// <summary>Settings by name (table ZZSETTING); YES, Y, TRUE or 1 is true.</summary>
    public class ZZSetting
    {
        public string ZZLOGON_ID { get; set; }
        public StreamContext Trans { get; set; }

        public bool getBoolean(string cName, string cDefault)
        {
            List<object[]> lstRows = Trans.Query("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_NAME = @n",
                new Dictionary<string, object> { { "@n", cName } });
            return VContexts.IsTrue(lstRows.Count > 0 ? Convert.ToString(lstRows[0][0]) : cDefault);
        }
    }

    /// <summary>The stored default of a screen's field (table ZZDEFAULT), used where the value is empty.</summary>
    public class ZZDefault
    {
        public string UID_CODE { get; set; }
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }
        public string ZZLOGON_ID { get; set; }

        private string Stored(string cField)
        {
            List<object[]> lstRows = Trans.Query("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @u AND FIELD_NAME = @f",
                new Dictionary<string, object> { { "@u", UID_CODE }, { "@f", cField } });
            return lstRows.Count > 0 ? Convert.ToString(lstRows[0][0]) : "";
        }

        public string getDefault(string cField, string cValue)
        {
            if (!string.IsNullOrEmpty(cValue)) return cValue;
            string cStored = Stored(cField);
            return cStored != "" ? cStored : cValue;
        }

        /// <summary>A stored TODAY is the current date.</summary>
        public DateTime getDefault(string cField, DateTime dValue)
        {
            if (dValue != DateTime.MinValue) return dValue;
            string cStored = Stored(cField);
            return cStored == "TODAY" ? DateTime.Today : new XConvert().ToDateTime(cStored);
        }
    }

    /// <summary>Label captions (table ZZCAPTION); an unknown label shows as itself.</summary>
    public class ZZCaptions
    {
        private readonly Dictionary<string, string> _Captions = new Dictionary<string, string>();

        public string DbName { get; set; }

        public void LoadCaption()
        {
            foreach (object[] arrRow in new StreamContext(DbName).Query("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION", new Dictionary<string, object>()))
            {
                _Captions[arrRow[0] + "/" + arrRow[1]] = Convert.ToString(arrRow[2]);
            }
        }

        public string Caption(string cUID_CODE, string cLabel)
        {
            string cCaption;
            return _Captions.TryGetValue(cUID_CODE + "/" + cLabel, out cCaption) ? cCaption : Caption(cLabel);
        }

        /// <summary>A caption shared by every screen (stored with an empty UID_CODE).</summary>
        public string Caption(string cLabel)
        {
            string cCaption;
            return _Captions.TryGetValue("/" + cLabel, out cCaption) ? cCaption : cLabel;
        }
    }

    /// <summary>The signed-in sessions (table ZZLIVEBLOCK): LOGON_ID and LOGON_LANG of a live block.</summary>
    public class XLiveManagement
    {
        private static readonly XLiveManagement _Instance = new XLiveManagement();

        public static XLiveManagement getInstance()
        {
            return _Instance;
        }

        public string DbName { get; set; }

        public VContexts this[string cLiveBlock]
        {
            get
            {
                string[] arrColumns;
                List<object[]> lstRows = new StreamContext(DbName).Query("SELECT LOGON_ID, LOGON_LANG FROM ZZLIVEBLOCK WHERE LIVE_BLOCK = @b",
                    new Dictionary<string, object> { { "@b", cLiveBlock } }, out arrColumns);
                return lstRows.Count == 0 ? new VContexts() : new VContexts(arrColumns, lstRows[0]);
            }
        }
    }

    /// <summary>Facts about a column; PK_COLUMN_BIT: the column is part of its table's primary key.</summary>
    public class ZZCOLUMN
    {
        private readonly Dictionary<string, List<string>> _Keys = new Dictionary<string, List<string>>();

        public StreamContext Trans { get; set; }
        public bool PK_COLUMN_BIT { get; private set; }

        /// <summary>Callers ask once per column of every row: a table's key is read once.</summary>
        public void getDefault(string cTable, string cColumn)
        {
            List<string> lstKeys;
            if (!_Keys.TryGetValue(cTable, out lstKeys))
            {
                lstKeys = Trans.KeyColumns(cTable);
                _Keys[cTable] = lstKeys;
            }
            PK_COLUMN_BIT = lstKeys.Contains(cColumn);
        }
    }

    /// <summary>Loads a stored query (tables ZZQUERY and ZZQUERYCOL) into oZZQLite.</summary>
    public class ZZSQLStatement
    {
        public StreamContext Trans { get; set; }
        public string UID_CODE { get; set; }
        public string ZZLiveBlock { get; set; }

        /// <summary>At most this many rows; 0 means no limit.</summary>
        public int Restrict { get; set; }
        public ZZQLite oZZQLite;

        public void Process(string cQID_CODE)
        {
            Dictionary<string, object> oArgs = new Dictionary<string, object> { { "@q", cQID_CODE } };
            List<object[]> lstQuery = Trans.Query("SELECT FROM_TEXT, ORDER_TEXT FROM ZZQUERY WHERE QID_CODE = @q", oArgs);
            if (lstQuery.Count == 0)
            {
                throw new LogisticException(cQID_CODE, "DataNotFd", cQID_CODE);
            }
            oZZQLite = new ZZQLite(Trans, Convert.ToString(lstQuery[0][0]), Convert.ToString(lstQuery[0][1]), Restrict);
            foreach (object[] arrRow in Trans.Query("SELECT TABLE_NAME, COLUMN_NAME, MAPPING_NAME FROM ZZQUERYCOL WHERE QID_CODE = @q ORDER BY ORDINAL", oArgs))
            {
                oZZQLite.AttributeMappings.Add(new AttributeMapping { TableName = (string)arrRow[0], ColumnName = (string)arrRow[1], Name = (string)arrRow[2] });
            }
        }
    }

    /// <summary>A stored query with the where clauses added to it; Make writes SQLStatement.</summary>
    public class ZZQLite
    {
        private readonly StreamContext _Trans;
        private readonly string _From;
        private readonly string _Order;
        private readonly int _Restrict;
        private readonly List<string> _Wheres = new List<string>();

        public List<AttributeMapping> AttributeMappings = new List<AttributeMapping>();
        public string SQLStatement { get; private set; }

        internal ZZQLite(StreamContext oTrans, string cFrom, string cOrder, int nRestrict)
        {
            _Trans = oTrans;
            _From = cFrom;
            _Order = cOrder;
            _Restrict = nRestrict;
        }

        /// <summary>
        /// Matches the value in the "TABLE.COLUMN" given, or, in mode ZZLOOKUP_ANY_COLUMN, in any
        /// of the ';'-separated columns. Empty columns or an empty value add nothing.
        /// </summary>
        public void AddXWhereClause(string cMode, string cColumns, string cValue)
        {
            if (string.IsNullOrEmpty(cColumns) || string.IsNullOrEmpty(cValue)) return;
            string[] arrColumns = cMode == "ZZLOOKUP_ANY_COLUMN" ? cColumns.Split(';').Where(c => c != "").ToArray() : new[] { cColumns };
            string cName = _Trans.NextName();
            _Trans.Bound[cName] = cValue;
            _Wheres.Add("(" + string.Join(" OR ", arrColumns.Select(c => Sql.Like(Sql.Quote(c)).Replace("?", cName))) + ")");
        }

        public void Make()
        {
            SQLStatement = "SELECT " + string.Join(", ", AttributeMappings.Select(m => Sql.Quote(m.TableName + "." + m.ColumnName)))
                + " FROM " + _From
                + (_Wheres.Count > 0 ? " WHERE " + string.Join(" AND ", _Wheres) : "")
                + (_Order != "" ? " ORDER BY " + _Order : "")
                + (_Restrict > 0 ? " LIMIT " + _Restrict : "");
        }
    }
}
