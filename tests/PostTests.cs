/*
 * Posts goods receipts through the USERDEF/POST action and checks each table posting touches: the
 * receipt status, the purchase order line quantities and the stock rows in ZZTRANTBM. The seeded
 * first receipt has two lines, against PO0001-01 and PO0001-02. The refusal cases expect none of
 * the post's writes to remain, even when only the second line is at fault.
 */
using System;
using Xunit;

namespace UID08022A.Tests
{
    public class PostTests : IDisposable
    {
        private readonly Screen _Screen = new Screen();

        public void Dispose()
        {
            _Screen.Dispose();
        }

        private string Post(string cREC_NO)
        {
            return _Screen.Post("USERDEF/POST", "VIEW", "Txt_GRNHDTM_REC_NO=" + cREC_NO);
        }

        /// <summary>
        /// Returns the scalar as invariant text, so numbers compare as plain strings such as "4" or
        /// "2".
        /// </summary>
        private string Value(string cSql, params object[] arrValues)
        {
            return Convert.ToString(_Screen.Sql(cSql, arrValues), System.Globalization.CultureInfo.InvariantCulture);
        }

        [Fact]
        public void PostingRaisesThePurchaseOrderLinesAndRecordsStockReceipts()
        {
            string cPage = Post("GRN000001");
            Assert.Empty(Screen.Exceptions(cPage));
            Assert.Equal("Posted", Screen.Field(cPage, "Txt_GRNHDTM_ODTP_STATUS"));
            Assert.Equal("Posted", Value("SELECT ODTP_STATUS FROM GRNHDTM WHERE REC_NO = @0", "GRN000001"));
            // PO0001-01 had 4 received of 100, so posting 10 makes 14 received and 86 open;
            // PO0001-02 goes from 0 of 50 to 5 received and 45 open.
            Assert.Equal("14|86", Value("SELECT PO_REC_QTY || '|' || PO_BAL_QTY FROM PORDTLM WHERE PO_DT = @0", "PO0001-01"));
            Assert.Equal("5|45", Value("SELECT PO_REC_QTY || '|' || PO_BAL_QTY FROM PORDTLM WHERE PO_DT = @0", "PO0001-02"));
            // One REC row per receipt line, carrying the header's transaction, date, warehouse and
            // reference with the line's item, quantity, price and line key.
            Assert.Equal("REC GR 2026-11-02 00:00:00 WH01 ITEM-A 10 2.5 GRN000001 GRN000001-01 INV-1001;"
                + "REC GR 2026-11-02 00:00:00 WH01 ITEM-B 5 12 GRN000001 GRN000001-02 INV-1001",
                Value("SELECT GROUP_CONCAT(TRANS_TP_CODE || ' ' || TRANS_CODE || ' ' || TRANS_DATE || ' ' || WH_CODE || ' ' || ITEM_NO || ' '"
                    + " || TRANS_QTY || ' ' || UNIT_PRICE || ' ' || BAT_NO || ' ' || BAT_DT || ' ' || REFX_NO, ';') FROM ZZTRANTBM"));

            // Posting the same receipt again is refused as Posted and adds no stock rows.
            Assert.Equal(new[] { "REC_NO: Posted GRN000001" }, Screen.Exceptions(Post("GRN000001")));
            Assert.Equal("2", Value("SELECT COUNT(*) FROM ZZTRANTBM"));
        }

        /// <summary>
        /// The cases are no number, an unknown number, and a bad second line: zero quantity, an
        /// unknown order line, or 51 against an order line with 50 open.
        /// </summary>
        [Theory]
        [InlineData("", "", "REC_NO: DataMiss")]
        [InlineData("GRN000099", "", "REC_NO: DataNotFd GRN000099")]
        [InlineData("GRN000001", "UPDATE GRNDTLM SET TRANS_QTY = 0 WHERE REC_DT = @0", "TRANS_QTY: Invalid 0")]
        [InlineData("GRN000001", "UPDATE GRNDTLM SET TRANS_PO_DT = 'PO9999' WHERE REC_DT = @0", "PO_DT: DataNotFd PO9999")]
        [InlineData("GRN000001", "UPDATE GRNDTLM SET TRANS_QTY = 51 WHERE REC_DT = @0", "TRANS_QTY: OVER_REC")]
        public void ARefusedPostChangesNothing(string cREC_NO, string cSetUp, string cException)
        {
            // The second line is the faulty one, so the first line's writes must be rolled back.
            if (cSetUp != "") _Screen.Sql(cSetUp, "GRN000001-02");
            Assert.Equal(new[] { cException }, Screen.Exceptions(Post(cREC_NO)));
            // Every check reads a seeded value: the receipt is still Draft, PO0001-01 still shows
            // 4 received and there are no stock rows.
            Assert.Equal("Draft", Value("SELECT ODTP_STATUS FROM GRNHDTM WHERE REC_NO = @0", "GRN000001"));
            Assert.Equal("4", Value("SELECT PO_REC_QTY FROM PORDTLM WHERE PO_DT = @0", "PO0001-01"));
            Assert.Equal("0", Value("SELECT COUNT(*) FROM ZZTRANTBM"));
        }
    }
}
