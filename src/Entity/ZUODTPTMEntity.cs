using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// One row of ZUODTPTM (order type).
    /// </summary>
    public class ZUODTPTMEntity : EntityObject
    {
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ODTP_CODE")]
        public string ODTP_CODE { get; set; } = "";
    }
}
