/*
 * Holds one row of the GRNHDTM table, each property tied by its AttributeMapping to the GRNHDTM
 * column of the same name. Strings start as the empty string, the one int starts at 0, and the
 * three DateTime properties start at DateTime.MinValue, so an instance that is never filled has no
 * null string. Several of its codes (COMP_CODE, TRANS_CODE, WH_CODE, VEN_CODE, ODTP_CODE) share
 * their names with columns mapped by the ZNCOMPTM, TRANCDM, WHCDTBM, VENRTBM and ZUODTPTM
 * entities.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// One row of GRNHDTM (goods-receipt header).
    /// </summary>
    public class GRNHDTMEntity : EntityObject
    {
        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "REC_NO")]
        public string REC_NO { get; set; } = "";

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "COMP_CODE")]
        public string COMP_CODE { get; set; } = "";

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "ODTP_STATUS")]
        public string ODTP_STATUS { get; set; } = "";

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "TRANS_CODE")]
        public string TRANS_CODE { get; set; } = "";

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "WH_CODE")]
        public string WH_CODE { get; set; } = "";

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "ODTP_CODE")]
        public string ODTP_CODE { get; set; } = "";

        /// <summary>
        /// DateTime is a value type, so if left unset this holds DateTime.MinValue rather than
        /// null; the same holds for ZADD_DATE and ZCHG_DATE.
        /// </summary>
        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "TRANS_DATE")]
        public DateTime TRANS_DATE { get; set; }

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "VEN_CODE")]
        public string VEN_CODE { get; set; } = "";

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "REFX_NO")]
        public string REFX_NO { get; set; } = "";

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "GRN_ODTP_RMKS")]
        public string GRN_ODTP_RMKS { get; set; } = "";

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "ZADD_DATE")]
        public DateTime ZADD_DATE { get; set; }

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "ZADD_USER")]
        public string ZADD_USER { get; set; } = "";

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "ZCHG_DATE")]
        public DateTime ZCHG_DATE { get; set; }

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "ZCHG_USER")]
        public string ZCHG_USER { get; set; } = "";

        /// <summary>
        /// ZSECURITY_CODE1 to ZSECURITY_CODE6 are six separate text columns, each starting as the
        /// empty string.
        /// </summary>
        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "ZSECURITY_CODE1")]
        public string ZSECURITY_CODE1 { get; set; } = "";

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "ZSECURITY_CODE2")]
        public string ZSECURITY_CODE2 { get; set; } = "";

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "ZSECURITY_CODE3")]
        public string ZSECURITY_CODE3 { get; set; } = "";

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "ZSECURITY_CODE4")]
        public string ZSECURITY_CODE4 { get; set; } = "";

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "ZSECURITY_CODE5")]
        public string ZSECURITY_CODE5 { get; set; } = "";

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "ZSECURITY_CODE6")]
        public string ZSECURITY_CODE6 { get; set; } = "";

        /// <summary>
        /// ZSECURITY_RIGHT is the only int column of the row and starts at 0.
        /// </summary>
        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "ZSECURITY_RIGHT")]
        public int ZSECURITY_RIGHT { get; set; }
    }
}
