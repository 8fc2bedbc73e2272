using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// One row of ZNCOMPTM (company).
    /// </summary>
    public class ZNCOMPTMEntity : EntityObject
    {
        [AttributeMapping(TableName = "ZNCOMPTM", ColumnName = "COMP_CODE")]
        public string COMP_CODE { get; set; } = "";
    }
}
