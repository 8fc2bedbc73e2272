/*
 * Holds one row of the TRANCDM table: three text columns, TRANS_CODE, TRANS_NAME01 and WH_CODE,
 * each mapped by AttributeMapping and starting as the empty string rather than null.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// One row of TRANCDM (transaction code).
    /// </summary>
    public class TRANCDMEntity : EntityObject
    {
        [AttributeMapping(TableName = "TRANCDM", ColumnName = "TRANS_CODE")]
        public string TRANS_CODE { get; set; } = "";

        [AttributeMapping(TableName = "TRANCDM", ColumnName = "TRANS_NAME01")]
        public string TRANS_NAME01 { get; set; } = "";

        [AttributeMapping(TableName = "TRANCDM", ColumnName = "WH_CODE")]
        public string WH_CODE { get; set; } = "";
    }
}
