// Stand-in for the Dot.StreamObject ORM the screen is written against: a small ORM over
// SQLite (Mono.Data.Sqlite). Entities are mapped by their AttributeMapping attributes, keys
// come from the table's primary key, and every value is bound as a parameter.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
    /// <summary>Base of every entity. Verified: loaded from or saved to the database.</summary>
    public class EntityObject
    {
        public bool Verified { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public string Name { get; set; }
    }

    public class LogisticException : Exception
    {
        public LogisticException(string cName, string cLogistic, string cRefx)
            : base(cName + " " + cLogistic + " " + cRefx)
        {
            Name = cName;
            Logistic = cLogistic;
            Refx = cRefx;
        }

        public string Name { get; private set; }
        public string Logistic { get; private set; }
        public string Refx { get; private set; }
    }

    public class CriteriaRetrieve
    {
        internal readonly Type EntityType;
        internal readonly Condition Root = new Condition();
        internal readonly List<string> Orders = new List<string>();

        public CriteriaRetrieve(Type oEntityType)
        {
            EntityType = oEntityType;
        }

        /// <summary>0 means no limit.</summary>
        public int Top { get; set; }

        public Condition NewCondition()
        {
            return Root;
        }

        public void OrderBy(string cColumn, bool bAscending)
        {
            Orders.Add(Sql.Quote(cColumn) + (bAscending ? " ASC" : " DESC"));
        }
    }

    /// <summary>
    /// Terms are AND-ed. Sibling sub-conditions are OR-ed, and that group is AND-ed with the
    /// terms. A column written "TABLE.COLUMN" names the column of that table.
    /// </summary>
    public class Condition
    {
        private readonly List<KeyValuePair<string, object>> _Terms = new List<KeyValuePair<string, object>>();
        private readonly List<Condition> _Conditions = new List<Condition>();

        public void Equals(string cColumn, object oValue)
        {
            _Terms.Add(new KeyValuePair<string, object>(Sql.Quote(cColumn) + " = ?", oValue));
        }

        public void GreaterThan(string cColumn, object oValue)
        {
            _Terms.Add(new KeyValuePair<string, object>(Sql.Quote(cColumn) + " > ?", oValue));
        }

        public void LessThan(string cColumn, object oValue)
        {
            _Terms.Add(new KeyValuePair<string, object>(Sql.Quote(cColumn) + " < ?", oValue));
        }

        /// <summary>A pattern match: the column contains the text. An empty column adds nothing.</summary>
        public void Expression(string cColumn, string cText)
        {
            if (string.IsNullOrEmpty(cColumn)) return;
            _Terms.Add(new KeyValuePair<string, object>(Sql.Like(Sql.Quote(cColumn)), cText ?? ""));
        }

        public Condition NewCondition()
        {
            Condition oCondition = new Condition();
            _Conditions.Add(oCondition);
            return oCondition;
        }

        internal string Render(Dictionary<string, object> oArgs)
        {
            List<string> lstParts = new List<string>();
            foreach (KeyValuePair<string, object> oTerm in _Terms)
            {
                lstParts.Add(oTerm.Key.Replace("?", Sql.Bind(oArgs, oTerm.Value)));
            }
            List<string> lstOr = _Conditions.Select(c => c.Render(oArgs)).Where(s => s != "").ToList();
            if (lstOr.Count > 0)
            {
                lstParts.Add("(" + string.Join(" OR ", lstOr.Select(s => "(" + s + ")")) + ")");
            }
            return string.Join(" AND ", lstParts);
        }
    }

    /// <summary>SQL text helpers shared by the stand-in.</summary>
    internal static class Sql
    {
        public static string Quote(string cColumn)
        {
            return string.Join(".", cColumn.Split('.').Select(p => "\"" + p.Replace("\"", "\"\"") + "\""));
        }

        public static string Like(string cQuotedColumn)
        {
            return cQuotedColumn + " LIKE '%' || ? || '%'";
        }

        public static string Bind(Dictionary<string, object> oArgs, object oValue)
        {
            string cName = "@p" + oArgs.Count + "_";
            oArgs[cName] = oValue;
            return cName;
        }

        public static object ToDb(object oValue)
        {
            if (oValue == null) return DBNull.Value;
            if (oValue is DateTime)
            {
                DateTime dValue = (DateTime)oValue;
                return dValue == DateTime.MinValue ? (object)DBNull.Value : dValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            if (oValue is decimal) return Convert.ToDouble(oValue);
            return oValue;
        }

        public static object FromDb(object oValue, Type oType)
        {
            if (oValue == null || oValue is DBNull)
            {
                if (oType == typeof(string)) return "";
                return oType.IsValueType ? Activator.CreateInstance(oType) : null;
            }
            if (oType == typeof(DateTime) && oValue is string)
            {
                return DateTime.Parse((string)oValue, CultureInfo.InvariantCulture);
            }
            return Convert.ChangeType(oValue, oType, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>The mapped table, columns and key of an entity type.</summary>
    internal class EntityMap
    {
        private static readonly Dictionary<Type, EntityMap> _Maps = new Dictionary<Type, EntityMap>();

        public string Table;
        public List<KeyValuePair<string, PropertyInfo>> Columns = new List<KeyValuePair<string, PropertyInfo>>();
        public List<string> Keys;

        public static EntityMap Of(Type oType, StreamContext oContext)
        {
            lock (_Maps)
            {
                EntityMap oMap;
                if (_Maps.TryGetValue(oType, out oMap)) return oMap;
                oMap = new EntityMap();
                foreach (PropertyInfo oProperty in oType.GetProperties())
                {
                    AttributeMapping oMapping = oProperty.GetCustomAttribute<AttributeMapping>();
                    if (oMapping == null) continue;
                    oMap.Table = oMapping.TableName;
                    oMap.Columns.Add(new KeyValuePair<string, PropertyInfo>(oMapping.ColumnName, oProperty));
                }
                oMap.Keys = oContext.KeyColumns(oMap.Table);
                _Maps[oType] = oMap;
                return oMap;
            }
        }

        public string KeyWhere(EntityObject oEntity, Dictionary<string, object> oArgs)
        {
            return string.Join(" AND ", Keys.Select(k => Sql.Quote(k) + " = " + Sql.Bind(oArgs, Value(oEntity, k))));
        }

        public object Value(EntityObject oEntity, string cColumn)
        {
            return Columns.First(c => c.Key == cColumn).Value.GetValue(oEntity);
        }
    }

    /// <summary>
    /// One connection to the database file named by dbName. A writeable context keeps its
    /// connection and a transaction open until Commit, RollBack or Close; Close never commits.
    /// A read-only context opens a connection for each statement.
    /// </summary>
    public class StreamContext
    {
        private readonly string _DbName;
        private SqliteConnection _Connection;
        private SqliteTransaction _Transaction;
        private int _Sequence;

        /// <summary>Values of the statements built for QueryRows, by parameter name.</summary>
        internal readonly Dictionary<string, object> Bound = new Dictionary<string, object>();

        public StreamContext(string cDbName)
        {
            _DbName = cDbName;
        }

        public bool Writeable { get; set; }

        internal string NextName()
        {
            return "@q" + (++_Sequence) + "_";
        }

        private SqliteCommand Command(string cSql, IDictionary<string, object> oArgs)
        {
            if (_Connection == null)
            {
                _Connection = new SqliteConnection("Data Source=" + _DbName + ";Version=3;FailIfMissing=True");
                _Connection.Open();
                using (SqliteCommand oPragma = new SqliteCommand("PRAGMA busy_timeout = 5000", _Connection)) oPragma.ExecuteNonQuery();
            }
            if (Writeable && _Transaction == null)
            {
                _Transaction = _Connection.BeginTransaction(IsolationLevel.ReadCommitted);
            }
            SqliteCommand oCommand = new SqliteCommand(cSql, _Connection, _Transaction);
            foreach (KeyValuePair<string, object> oArg in oArgs)
            {
                oCommand.Parameters.Add(new SqliteParameter(oArg.Key, Sql.ToDb(oArg.Value)));
            }
            return oCommand;
        }

        private void Done()
        {
            if (!Writeable && _Connection != null)
            {
                _Connection.Close();
                _Connection = null;
            }
        }

        /// <summary>The columns of the table's primary key, in key order.</summary>
        internal List<string> KeyColumns(string cTable)
        {
            return Query("SELECT name FROM pragma_table_info(@t) WHERE pk > 0 ORDER BY pk",
                new Dictionary<string, object> { { "@t", cTable } }).Select(r => (string)r[0]).ToList();
        }

        internal List<object[]> Query(string cSql, IDictionary<string, object> oArgs)
        {
            string[] arrColumns;
            return Query(cSql, oArgs, out arrColumns);
        }

        internal List<object[]> Query(string cSql, IDictionary<string, object> oArgs, out string[] arrColumns)
        {
            List<object[]> lstRows = new List<object[]>();
            try
            {
                using (SqliteCommand oCommand = Command(cSql, oArgs))
                using (SqliteDataReader oReader = oCommand.ExecuteReader())
                {
                    arrColumns = Enumerable.Range(0, oReader.FieldCount).Select(oReader.GetName).ToArray();
                    while (oReader.Read())
                    {
                        object[] arrRow = new object[oReader.FieldCount];
                        oReader.GetValues(arrRow);
                        lstRows.Add(arrRow);
                    }
                }
            }
            finally
            {
                Done();
            }
            return lstRows;
        }

        internal int Execute(string cSql, IDictionary<string, object> oArgs)
        {
            try
            {
                using (SqliteCommand oCommand = Command(cSql, oArgs)) return oCommand.ExecuteNonQuery();
            }
            finally
            {
                Done();
            }
        }

        private List<EntityObject> Retrieve(CriteriaRetrieve oCriteria, int nTop)
        {
            EntityMap oMap = EntityMap.Of(oCriteria.EntityType, this);
            Dictionary<string, object> oArgs = new Dictionary<string, object>();
            StringBuilder oSql = new StringBuilder("SELECT * FROM " + Sql.Quote(oMap.Table));
            string cWhere = oCriteria.Root.Render(oArgs);
            if (cWhere != "") oSql.Append(" WHERE " + cWhere);
            if (oCriteria.Orders.Count > 0) oSql.Append(" ORDER BY " + string.Join(", ", oCriteria.Orders));
            if (nTop > 0) oSql.Append(" LIMIT " + nTop);

            string[] arrColumns;
            List<EntityObject> lstEntitys = new List<EntityObject>();
            foreach (object[] arrRow in Query(oSql.ToString(), oArgs, out arrColumns))
            {
                EntityObject oEntity = (EntityObject)Activator.CreateInstance(oCriteria.EntityType);
                Fill(oMap, oEntity, arrColumns, arrRow);
                lstEntitys.Add(oEntity);
            }
            return lstEntitys;
        }

        private static void Fill(EntityMap oMap, EntityObject oEntity, string[] arrColumns, object[] arrRow)
        {
            foreach (KeyValuePair<string, PropertyInfo> oColumn in oMap.Columns)
            {
                int i = Array.IndexOf(arrColumns, oColumn.Key);
                if (i >= 0) oColumn.Value.SetValue(oEntity, Sql.FromDb(arrRow[i], oColumn.Value.PropertyType));
            }
            oEntity.Verified = true;
        }

        public List<EntityObject> RetrieveEntitys(CriteriaRetrieve oCriteria)
        {
            return Retrieve(oCriteria, oCriteria.Top);
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve oCriteria) where T : EntityObject
        {
            return Retrieve(oCriteria, oCriteria.Top).Cast<T>().ToList();
        }

        /// <summary>The first entity the criteria find, or null.</summary>
        public EntityObject RetrieveEntity(CriteriaRetrieve oCriteria)
        {
            return Retrieve(oCriteria, 1).FirstOrDefault();
        }

        /// <summary>Fills the entity by its key; Verified tells whether the row was found.</summary>
        public void RetrieveEntity(EntityObject oEntity)
        {
            EntityMap oMap = EntityMap.Of(oEntity.GetType(), this);
            Dictionary<string, object> oArgs = new Dictionary<string, object>();
            string[] arrColumns;
            List<object[]> lstRows = Query("SELECT * FROM " + Sql.Quote(oMap.Table) + " WHERE " + oMap.KeyWhere(oEntity, oArgs), oArgs, out arrColumns);
            oEntity.Verified = false;
            if (lstRows.Count > 0) Fill(oMap, oEntity, arrColumns, lstRows[0]);
        }

        /// <summary>Inserts the entity, or updates the row that has its key.</summary>
        public void SaveChanges(EntityObject oEntity)
        {
            EntityMap oMap = EntityMap.Of(oEntity.GetType(), this);
            Dictionary<string, object> oArgs = new Dictionary<string, object>();
            string cWhere = oMap.KeyWhere(oEntity, oArgs);
            bool bExists = Query("SELECT 1 FROM " + Sql.Quote(oMap.Table) + " WHERE " + cWhere, oArgs).Count > 0;

            oArgs = new Dictionary<string, object>();
            string cSql;
            if (bExists)
            {
                string cSet = string.Join(", ", oMap.Columns.Where(c => !oMap.Keys.Contains(c.Key))
                    .Select(c => Sql.Quote(c.Key) + " = " + Sql.Bind(oArgs, c.Value.GetValue(oEntity))));
                cSql = "UPDATE " + Sql.Quote(oMap.Table) + " SET " + cSet + " WHERE " + oMap.KeyWhere(oEntity, oArgs);
            }
            else
            {
                cSql = "INSERT INTO " + Sql.Quote(oMap.Table) + " (" + string.Join(", ", oMap.Columns.Select(c => Sql.Quote(c.Key)))
                    + ") VALUES (" + string.Join(", ", oMap.Columns.Select(c => Sql.Bind(oArgs, c.Value.GetValue(oEntity)))) + ")";
            }
            Execute(cSql, oArgs);
            oEntity.Verified = true;
        }

        public void DeleteEntity(EntityObject oEntity)
        {
            EntityMap oMap = EntityMap.Of(oEntity.GetType(), this);
            Dictionary<string, object> oArgs = new Dictionary<string, object>();
            Execute("DELETE FROM " + Sql.Quote(oMap.Table) + " WHERE " + oMap.KeyWhere(oEntity, oArgs), oArgs);
        }

        public void Commit()
        {
            if (_Transaction != null) _Transaction.Commit();
            _Transaction = null;
        }

        public void RollBack()
        {
            if (_Transaction != null) _Transaction.Rollback();
            _Transaction = null;
        }

        /// <summary>Closes the connection; what was not committed is rolled back.</summary>
        public void Close()
        {
            RollBack();
            if (_Connection != null) _Connection.Close();
            _Connection = null;
        }
    }

    /// <summary>Reads the rows of CommandText, at most Top of them (0: all).</summary>
    public class QueryRows
    {
        private readonly StreamContext _Trans;
        private List<object[]> _Rows = new List<object[]>();
        private int _Index;

        public QueryRows(StreamContext oTrans)
        {
            _Trans = oTrans;
        }

        public string CommandText { get; set; }
        public int Top { get; set; }

        public void Open()
        {
            // The parameters of a statement built by ZZQLite travel with its StreamContext.
            Dictionary<string, object> oArgs = _Trans.Bound.Where(b => CommandText.Contains(b.Key)).ToDictionary(b => b.Key, b => b.Value);
            _Rows = _Trans.Query(CommandText, oArgs);
            _Index = 0;
        }

        public bool EOF
        {
            get { return _Index >= _Rows.Count || (Top > 0 && _Index >= Top); }
        }

        public object this[int i]
        {
            get { return _Rows[_Index][i] is DBNull ? null : _Rows[_Index][i]; }
        }

        public void MoveNext()
        {
            _Index++;
        }

        public void Close()
        {
            _Rows = new List<object[]>();
        }
    }

    /// <summary>A row set: declared columns, and rows of values by column name plus PK_DATA.</summary>
    public class Wxf
    {
        private Dictionary<string, object> _Row;

        public List<string> Columns = new List<string>();
        public List<Dictionary<string, object>> Rows = new List<Dictionary<string, object>>();

        public void XDeclareStart()
        {
            Columns = new List<string>();
            Rows = new List<Dictionary<string, object>>();
        }

        public void XDeclare(AttributeMapping oMapping)
        {
            Columns.Add(oMapping.Name);
        }

        public void XDeclareFinal()
        {
        }

        public void AddNew()
        {
            _Row = new Dictionary<string, object>();
        }

        public object this[string cName]
        {
            get { return _Row[cName]; }
            set { _Row[cName] = value; }
        }

        public string PK_DATA
        {
            get { return (string)_Row["PK_DATA"]; }
            set { _Row["PK_DATA"] = value; }
        }

        public void Update()
        {
            Rows.Add(_Row);
        }
    }
}
