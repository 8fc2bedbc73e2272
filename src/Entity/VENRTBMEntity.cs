/*
 * Holds one row of the VENRTBM table: the text columns VEN_CODE and VEN_NAME01, mapped by
 * AttributeMapping, each starting as the empty string.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// One row of VENRTBM (vendor).
    /// </summary>
    public class VENRTBMEntity : EntityObject
    {
        [AttributeMapping(TableName = "VENRTBM", ColumnName = "VEN_CODE")]
        public string VEN_CODE { get; set; } = "";

        [AttributeMapping(TableName = "VENRTBM", ColumnName = "VEN_NAME01")]
        public string VEN_NAME01 { get; set; } = "";
    }
}
