/*
 * Holds one GRNHDTM record for the UID08022A screen. Properties tagged with AttributeMapping name
 * a GRNHDTM column, or a VARIABLE column for the display names, while the untagged ones carry
 * screen state, security codes and audit text. All string fields except _DATA_STATUS_CODE start as
 * empty strings, so unset values read as "" rather than null. The UI action reads two results off
 * the instance a model call returns: an empty Exceptions list lets it commit, and a
 * DATA_STATUS_CODE of "Verified" lets a retrieved record be shown. PK_DATA passes the text
 * "REC_NO=" plus the key to ZZGeneral.Base64Encoder, the same name=value form the action's PICKUP
 * branch reads back.
 */
using Dot.StreamObject;
using System;
using System.Collections.Generic;

using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// Every property is a plain get/set wrapper over a private field declared at the bottom of the
    /// class, so whatever the view or model assigns is stored without any check or conversion.
    /// </summary>
    public class UID08022AE : EntityObject
    {

        /// <summary>
        /// This field has no initializer, unlike the string fields below, so an instance whose
        /// TRANS_DATE was never set holds DateTime.MinValue.
        /// </summary>
        private DateTime _TRANS_DATE;

        /// <summary>
        /// REC_NO is the record key: PK_DATA is built from it, and the action's PICKUP and
        /// ACTIVETAB branches set only this property before asking the model to retrieve.
        /// </summary>
        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "REC_NO")]
        public string REC_NO
        {
            get { return _REC_NO; }
            set { _REC_NO = value; }
        }

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "COMP_CODE")]
        public string COMP_CODE
        {
            get { return _COMP_CODE; }
            set { _COMP_CODE = value; }
        }

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "ODTP_STATUS")]
        public string ODTP_STATUS
        {
            get { return _ODTP_STATUS; }
            set { _ODTP_STATUS = value; }
        }

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "TRANS_CODE")]
        public string TRANS_CODE
        {
            get { return _TRANS_CODE; }
            set { _TRANS_CODE = value; }
        }

        /// <summary>
        /// This property maps to the VARIABLE table rather than GRNHDTM, as do WH_NAME01 and
        /// VEN_NAME01, and the action's any-column lookup lists only GRNHDTM columns, so these
        /// names are not searched.
        /// </summary>
        [AttributeMapping(TableName = "VARIABLE", ColumnName = "TRANS_NAME01")]
        public string TRANS_NAME01
        {
            get { return _TRANS_NAME01; }
            set { _TRANS_NAME01 = value; }
        }

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "WH_CODE")]
        public string WH_CODE
        {
            get { return _WH_CODE; }
            set { _WH_CODE = value; }
        }

        [AttributeMapping(TableName = "VARIABLE", ColumnName = "WH_NAME01")]
        public string WH_NAME01
        {
            get { return _WH_NAME01; }
            set { _WH_NAME01 = value; }
        }

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "ODTP_CODE")]
        public string ODTP_CODE
        {
            get { return _ODTP_CODE; }
            set { _ODTP_CODE = value; }
        }

        /// <summary>
        /// TRANS_DATE is the only mapped column that is not a string, and the action's any-column
        /// lookup leaves it out of its column list.
        /// </summary>
        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "TRANS_DATE")]
        public DateTime TRANS_DATE
        {
            get { return _TRANS_DATE; }
            set { _TRANS_DATE = value; }
        }

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "VEN_CODE")]
        public string VEN_CODE
        {
            get { return _VEN_CODE; }
            set { _VEN_CODE = value; }
        }

        [AttributeMapping(TableName = "VARIABLE", ColumnName = "VEN_NAME01")]
        public string VEN_NAME01
        {
            get { return _VEN_NAME01; }
            set { _VEN_NAME01 = value; }
        }

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "REFX_NO")]
        public string REFX_NO
        {
            get { return _REFX_NO; }
            set { _REFX_NO = value; }
        }

        [AttributeMapping(TableName = "GRNHDTM", ColumnName = "GRN_ODTP_RMKS")]
        public string GRN_ODTP_RMKS
        {
            get { return _GRN_ODTP_RMKS; }
            set { _GRN_ODTP_RMKS = value; }
        }

        /// <summary>
        /// From here on the properties carry no AttributeMapping. The action compares this value
        /// with "Verified" after a retrieve to decide whether to show the result.
        /// </summary>
        public String DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }

        public String DATA_ATVT_CODE
        {
            get { return _DATA_ATVT_CODE; }
            set { _DATA_ATVT_CODE = value; }
        }

        public String ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }

        public string P_DATA
        {
            get { return _P_DATA; }
            set { _P_DATA = value; }
        }

        /// <summary>
        /// Returns the instance created by the field initializer, so it is not null unless a caller
        /// assigns null.
        /// </summary>
        public Wxf Wxf
        {
            get { return _Wxf; }
            set { _Wxf = value; }
        }

        //-------------------------
        // User Security
        //-------------------------

        public string PK_DATA   { get { return ZZGeneral.Base64Encoder("REC_NO=" + REC_NO); } }

        public string USECURITY_CODE1
        {
            get { return _USECURITY_CODE1; }
            set { _USECURITY_CODE1 = value; }
        }

        public string USECURITY_CODE2
        {
            get { return _USECURITY_CODE2; }
            set { _USECURITY_CODE2 = value; }
        }

        public string USECURITY_CODE3
        {
            get { return _USECURITY_CODE3; }
            set { _USECURITY_CODE3 = value; }
        }

        public string USECURITY_CODE4
        {
            get { return _USECURITY_CODE4; }
            set { _USECURITY_CODE4 = value; }
        }

        public string USECURITY_CODE5
        {
            get { return _USECURITY_CODE5; }
            set { _USECURITY_CODE5 = value; }
        }

        public string USECURITY_CODE6
        {
            get { return _USECURITY_CODE6; }
            set { _USECURITY_CODE6 = value; }
        }

        /// <summary>
        /// Unlike the string security codes, this value is an int, and it reads 50 when it has
        /// never been set.
        /// </summary>
        public int USECURITY_RIGHT
        {
            get { return _USECURITY_RIGHT; }
            set { _USECURITY_RIGHT = value; }
        }

        /// <summary>
        /// The add and change stamps are kept as strings, not DateTime, so this class does no date
        /// parsing or formatting.
        /// </summary>
        public string UZADD_DATE
        {
            get { return _UZADD_DATE; }
            set { _UZADD_DATE = value; }
        }

        public string UZADD_USER
        {
            get { return _UZADD_USER; }
            set { _UZADD_USER = value; }
        }

        public string UZCHG_DATE
        {
            get { return _UZCHG_DATE; }
            set { _UZCHG_DATE = value; }
        }

        public string UZCHG_USER
        {
            get { return _UZCHG_USER; }
            set { _UZCHG_USER = value; }
        }

        private string _REC_NO           = "";
        private string _COMP_CODE        = "";
        private string _ODTP_STATUS      = "";
        private string _TRANS_CODE       = "";
        private string _TRANS_NAME01     = "";
        private string _WH_CODE          = "";
        private string _WH_NAME01        = "";
        private string _ODTP_CODE        = "";
        private string _VEN_CODE         = "";
        private string _VEN_NAME01       = "";
        private string _REFX_NO          = "";
        private string _GRN_ODTP_RMKS    = "";

        /// <summary>
        /// This is a public field rather than a property, created empty with each instance. The
        /// action commits only while the returned instance's list is still empty, and it always
        /// hands the list to the view.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();

        private String  _DATA_ATVT_CODE  = "";
        private String  _DATA_STATUS_CODE= "Unproven";
        private String  _ATVT_CODE       = "";

        private String  _P_DATA          = "";
        private Wxf     _Wxf             = new Wxf();

        private string _USECURITY_CODE1  = "";
        private string _USECURITY_CODE2  = "";
        private string _USECURITY_CODE3  = "";
        private string _USECURITY_CODE4  = "";
        private string _USECURITY_CODE5  = "";
        private string _USECURITY_CODE6  = "";
        private int    _USECURITY_RIGHT  = 50;

        private string _UZADD_DATE       = "";
        private string _UZADD_USER       = "";
        private string _UZCHG_DATE       = "";
        private string _UZCHG_USER       = "";
    }
}
