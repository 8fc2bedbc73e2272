// Stand-in for the framework's document-number library (ZZHDKeyLib, counter in table ZZDOCNO)
// and its stock-transaction writer (ZZTRANTBM, one row in table ZZTRANTBM per call).
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.UserDefine
{
    /// <summary>Process() gives the next document number of a company, order type and class.</summary>
    public class ZZHDKeyLib
    {
        public StreamContext Trans { get; set; }
        public string COMP_CODE { get; set; }
        public string ODTP_CODE { get; set; }
        public string ODTP_CLASS_CODE { get; set; }
        public string ORD_NO { get; private set; }

        /// <summary>ORD_NO is the order type followed by the counter in six digits, e.g. GRN000004.</summary>
        public void Process()
        {
            Dictionary<string, object> oArgs = new Dictionary<string, object> { { "@c", COMP_CODE }, { "@o", ODTP_CODE }, { "@k", ODTP_CLASS_CODE } };
            string cWhere = " WHERE COMP_CODE = @c AND ODTP_CODE = @o AND ODTP_CLASS_CODE = @k";
            List<object[]> lstRows = Trans.Query("SELECT LAST_NO FROM ZZDOCNO" + cWhere, oArgs);
            long nNext = lstRows.Count == 0 ? 1 : Convert.ToInt64(lstRows[0][0]) + 1;
            oArgs["@n"] = nNext;
            Trans.Execute(lstRows.Count == 0
                ? "INSERT INTO ZZDOCNO (COMP_CODE, ODTP_CODE, ODTP_CLASS_CODE, LAST_NO) VALUES (@c, @o, @k, @n)"
                : "UPDATE ZZDOCNO SET LAST_NO = @n" + cWhere, oArgs);
            ORD_NO = ODTP_CODE + nNext.ToString("000000");
        }
    }
}

namespace Ixlelin.Framework.Transaction
{
    /// <summary>One stock movement; IncreaseTransaction records it as a receipt into stock.</summary>
    public class ZZTRANTBM
    {
        public StreamContext Trans { get; set; }
        public string ZZLOGON_ID { get; set; }
        public string ZZLiveBlock { get; set; }
        public string UID_CODE { get; set; }
        public string TRANS_TP_CODE { get; set; }
        public string TRANS_CODE { get; set; }
        public DateTime TRANS_DATE { get; set; }
        public string WH_CODE { get; set; }
        public string ITEM_NO { get; set; }
        public decimal TRANS_QTY { get; set; }
        public decimal TRANS_QTY2 { get; set; }
        public string CCY_CODE { get; set; }
        public decimal XCHG_RATE { get; set; }
        public decimal UNIT_PRICE { get; set; }
        public string BAT_NO { get; set; }
        public string BAT_DT { get; set; }
        public string REFX_NO { get; set; }
        public string TRANS_UDFX1 { get; set; }
        public string TRANS_UDFX2 { get; set; }
        public string TRANS_UDFX3 { get; set; }
        public string TRANS_UDFX4 { get; set; }
        public string TRANS_UDFX5 { get; set; }
        public string TRANS_UDFX6 { get; set; }

        public void IncreaseTransaction()
        {
            Trans.Execute("INSERT INTO ZZTRANTBM (TRANS_TP_CODE, TRANS_CODE, TRANS_DATE, WH_CODE, ITEM_NO, TRANS_QTY, TRANS_QTY2, CCY_CODE,"
                + " XCHG_RATE, UNIT_PRICE, BAT_NO, BAT_DT, REFX_NO, TRANS_UDFX1, TRANS_UDFX2, TRANS_UDFX3, TRANS_UDFX4, TRANS_UDFX5,"
                + " TRANS_UDFX6, UID_CODE, ZADD_USER, ZADD_DATE) VALUES (@tp, @tc, @td, @wh, @it, @q1, @q2, @cy, @xr, @up, @bn, @bd,"
                + " @rf, @u1, @u2, @u3, @u4, @u5, @u6, @ui, @us, @ad)",
                new Dictionary<string, object>
                {
                    { "@tp", TRANS_TP_CODE }, { "@tc", TRANS_CODE }, { "@td", TRANS_DATE }, { "@wh", WH_CODE }, { "@it", ITEM_NO },
                    { "@q1", TRANS_QTY }, { "@q2", TRANS_QTY2 }, { "@cy", CCY_CODE }, { "@xr", XCHG_RATE }, { "@up", UNIT_PRICE },
                    { "@bn", BAT_NO }, { "@bd", BAT_DT }, { "@rf", REFX_NO }, { "@u1", TRANS_UDFX1 }, { "@u2", TRANS_UDFX2 },
                    { "@u3", TRANS_UDFX3 }, { "@u4", TRANS_UDFX4 }, { "@u5", TRANS_UDFX5 }, { "@u6", TRANS_UDFX6 },
                    { "@ui", UID_CODE }, { "@us", ZZLOGON_ID }, { "@ad", DateTime.Now }
                });
        }
    }
}
