/*
 * Holds one row of the WHCDTBM table: the text columns WH_CODE and WH_NAME01, mapped by
 * AttributeMapping, each starting as the empty string.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// One row of WHCDTBM (warehouse).
    /// </summary>
    public class WHCDTBMEntity : EntityObject
    {
        [AttributeMapping(TableName = "WHCDTBM", ColumnName = "WH_CODE")]
        public string WH_CODE { get; set; } = "";

        [AttributeMapping(TableName = "WHCDTBM", ColumnName = "WH_NAME01")]
        public string WH_NAME01 { get; set; } = "";
    }
}
