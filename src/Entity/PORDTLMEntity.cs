/*
 * Holds one row of the PORDTLM table: a text PO_DT and five decimal columns, each tied to its
 * column by AttributeMapping; the decimals start at 0 and PO_DT starts as the empty string.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// One row of PORDTLM (purchase-order line).
    /// </summary>
    public class PORDTLMEntity : EntityObject
    {
        [AttributeMapping(TableName = "PORDTLM", ColumnName = "PO_DT")]
        public string PO_DT { get; set; } = "";

        [AttributeMapping(TableName = "PORDTLM", ColumnName = "PO_REQ_QTY")]
        public decimal PO_REQ_QTY { get; set; }

        [AttributeMapping(TableName = "PORDTLM", ColumnName = "PO_REC_QTY")]
        public decimal PO_REC_QTY { get; set; }

        [AttributeMapping(TableName = "PORDTLM", ColumnName = "PO_RTV_QTY")]
        public decimal PO_RTV_QTY { get; set; }

        /// <summary>
        /// Nothing here computes PO_BAL_QTY from the other quantities; it is read and written as
        /// its own column.
        /// </summary>
        [AttributeMapping(TableName = "PORDTLM", ColumnName = "PO_BAL_QTY")]
        public decimal PO_BAL_QTY { get; set; }

        [AttributeMapping(TableName = "PORDTLM", ColumnName = "PO_UNIT_PRICE")]
        public decimal PO_UNIT_PRICE { get; set; }
    }
}
