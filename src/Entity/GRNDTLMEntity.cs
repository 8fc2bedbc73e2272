/*
 * Holds one row of the GRNDTLM table as a set of properties with no methods of its own. Each
 * property carries an AttributeMapping naming the GRNDTLM column it stands for. String properties
 * start as the empty string rather than null, and decimal properties start at 0, so a row that is
 * never filled reads as blank values.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// One row of GRNDTLM (goods-receipt line).
    /// </summary>
    public class GRNDTLMEntity : EntityObject
    {
        /// <summary>
        /// REC_NO is also mapped as a column of GRNHDTM by GRNHDTMEntity, so a line and a header
        /// can carry the same value.
        /// </summary>
        [AttributeMapping(TableName = "GRNDTLM", ColumnName = "REC_NO")]
        public string REC_NO { get; set; } = "";

        [AttributeMapping(TableName = "GRNDTLM", ColumnName = "REC_DT")]
        public string REC_DT { get; set; } = "";

        [AttributeMapping(TableName = "GRNDTLM", ColumnName = "ITEM_NO")]
        public string ITEM_NO { get; set; } = "";

        /// <summary>
        /// TRANS_QTY and TRANS_QTY2 are separate decimal columns; nothing here derives one from the
        /// other.
        /// </summary>
        [AttributeMapping(TableName = "GRNDTLM", ColumnName = "TRANS_QTY")]
        public decimal TRANS_QTY { get; set; }

        [AttributeMapping(TableName = "GRNDTLM", ColumnName = "TRANS_QTY2")]
        public decimal TRANS_QTY2 { get; set; }

        [AttributeMapping(TableName = "GRNDTLM", ColumnName = "CCY_CODE")]
        public string CCY_CODE { get; set; } = "";

        [AttributeMapping(TableName = "GRNDTLM", ColumnName = "XCHG_RATE")]
        public decimal XCHG_RATE { get; set; }

        [AttributeMapping(TableName = "GRNDTLM", ColumnName = "UNIT_PRICE")]
        public decimal UNIT_PRICE { get; set; }

        [AttributeMapping(TableName = "GRNDTLM", ColumnName = "REFX_NO")]
        public string REFX_NO { get; set; } = "";

        /// <summary>
        /// TRANS_UDFX1 to TRANS_UDFX6 are six independent text columns, each starting as the empty
        /// string.
        /// </summary>
        [AttributeMapping(TableName = "GRNDTLM", ColumnName = "TRANS_UDFX1")]
        public string TRANS_UDFX1 { get; set; } = "";

        [AttributeMapping(TableName = "GRNDTLM", ColumnName = "TRANS_UDFX2")]
        public string TRANS_UDFX2 { get; set; } = "";

        [AttributeMapping(TableName = "GRNDTLM", ColumnName = "TRANS_UDFX3")]
        public string TRANS_UDFX3 { get; set; } = "";

        [AttributeMapping(TableName = "GRNDTLM", ColumnName = "TRANS_UDFX4")]
        public string TRANS_UDFX4 { get; set; } = "";

        [AttributeMapping(TableName = "GRNDTLM", ColumnName = "TRANS_UDFX5")]
        public string TRANS_UDFX5 { get; set; } = "";

        [AttributeMapping(TableName = "GRNDTLM", ColumnName = "TRANS_UDFX6")]
        public string TRANS_UDFX6 { get; set; } = "";

        [AttributeMapping(TableName = "GRNDTLM", ColumnName = "TRANS_PO_DT")]
        public string TRANS_PO_DT { get; set; } = "";
    }
}
