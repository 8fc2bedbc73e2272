/*
 * Drives the receipt screen through its add, edit, delete and rights paths and checks both the
 * returned page and the database behind it. xUnit builds a new test class instance for each test,
 * so each test gets its own Screen from the same seeded data, and Dispose releases it. Forms are
 * query-style strings of Txt_GRNHDTM_ field names. NEW_RECEIPT carries no receipt number, so
 * saving it must draw one. RECEIPT_1 mirrors the stored first receipt, so a test can use Replace
 * to vary one value at a time. Sql runs raw SQL with @0-style parameters, both to set up a test
 * and to check its result.
 */
using System;
using Xunit;

namespace UID08022A.Tests
{
    public class EditTests : IDisposable
    {
        /// <summary>
        /// No REC_NO is given, so a save must take the next number; transaction code GC pairs with
        /// warehouse WH02, as the new-form test shows.
        /// </summary>
        private const string NEW_RECEIPT = "Txt_GRNHDTM_COMP_CODE=C01&Txt_GRNHDTM_TRANS_CODE=GC&Txt_GRNHDTM_WH_CODE=WH02"
            + "&Txt_GRNHDTM_ODTP_CODE=GRN&Txt_GRNHDTM_TRANS_DATE=2026-12-10&Txt_GRNHDTM_VEN_CODE=V002&Txt_GRNHDTM_REFX_NO=INV-77";
        /// <summary>
        /// Matches the stored first receipt field for field, so changing one value with Replace
        /// leaves the rest able to pass verification.
        /// </summary>
        private const string RECEIPT_1 = "Txt_GRNHDTM_REC_NO=GRN000001&Txt_GRNHDTM_COMP_CODE=C01&Txt_GRNHDTM_TRANS_CODE=GR"
            + "&Txt_GRNHDTM_WH_CODE=WH01&Txt_GRNHDTM_ODTP_CODE=GRN&Txt_GRNHDTM_TRANS_DATE=2026-11-02&Txt_GRNHDTM_VEN_CODE=V001"
            + "&Txt_GRNHDTM_REFX_NO=INV-1001&Txt_GRNHDTM_ODTP_STATUS=Draft";

        private readonly Screen _Screen = new Screen();

        public void Dispose()
        {
            _Screen.Dispose();
        }

        /// <summary>
        /// Convert.ToInt64 accepts whatever numeric type the reader returns for COUNT(*) or
        /// LAST_NO.
        /// </summary>
        private long Count(string cSql, params object[] arrValues)
        {
            return Convert.ToInt64(_Screen.Sql(cSql, arrValues));
        }

        [Fact]
        public void NewFillsStoredDefaultsAndTheTransactionsWarehouse()
        {
            string cPage = _Screen.Post("DEFAULT", "ADDNEW", "");
            Assert.Equal("C01", Screen.Field(cPage, "Txt_GRNHDTM_COMP_CODE"));
            Assert.Equal("GR", Screen.Field(cPage, "Txt_GRNHDTM_TRANS_CODE"));
            Assert.Equal("WH01", Screen.Field(cPage, "Txt_GRNHDTM_WH_CODE"));
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), Screen.Field(cPage, "Txt_GRNHDTM_TRANS_DATE"));
            Assert.Equal("ADDNEW", Screen.Field(cPage, "ZZVIEW_STATUS_CODE"));
            // In ADDNEW the company field is editable; under UPDATE the same field carries
            // readonly.
            Assert.Contains("name=\"Txt_GRNHDTM_COMP_CODE\" value=\"C01\" size=\"8\">", cPage);

            // Changing only the transaction code to GC changes the default warehouse to WH02, so
            // the warehouse follows the transaction code.
            Assert.Equal("WH02", Screen.Field(_Screen.Post("DEFAULT", "ADDNEW", "Txt_GRNHDTM_TRANS_CODE=GC"), "Txt_GRNHDTM_WH_CODE"));
        }

        [Fact]
        public void SaveNewStoresADraftUnderTheNextNumber()
        {
            string cPage = _Screen.Post("ADDNEW", "VIEW", NEW_RECEIPT);
            Assert.Empty(Screen.Exceptions(cPage));
            // Three receipts are seeded and the counter stands at 3, so the first save gets 4,
            // shown as GRN000004, and the next save below gets GRN000005.
            Assert.Equal("GRN000004", Screen.Field(cPage, "Txt_GRNHDTM_REC_NO"));
            Assert.Equal("Draft", Screen.Field(cPage, "Txt_GRNHDTM_ODTP_STATUS"));
            Assert.Equal("Annex", Screen.Field(cPage, "Txt_VARIABLE_WH_NAME01"));
            // Audit and security columns are stamped on insert for the posting user: user, add
            // date, security code and right.
            Assert.Equal(1, Count("SELECT COUNT(*) FROM GRNHDTM WHERE REC_NO = @0 AND ODTP_STATUS = 'Draft' AND ZADD_USER = 'ADMIN'"
                + " AND ZADD_DATE IS NOT NULL AND ZSECURITY_CODE1 = 'HQ' AND ZSECURITY_RIGHT = 50 AND REFX_NO = 'INV-77'", "GRN000004"));

            Assert.Equal("GRN000005", Screen.Field(_Screen.Post("ADDNEW", "VIEW", NEW_RECEIPT), "Txt_GRNHDTM_REC_NO"));
        }

        [Fact]
        public void SaveNewRefusesAMissingOrUnknownValueAndSavesNothing()
        {
            // Each bad form is refused before any insert, so neither the receipt table nor the
            // ZZDOCNO counter moves; both stay at 3.
            string cPage = _Screen.Post("ADDNEW", "VIEW", NEW_RECEIPT.Replace("INV-77", ""));
            Assert.Equal(new[] { "REFX_NO: DataMiss" }, Screen.Exceptions(cPage));
            cPage = _Screen.Post("ADDNEW", "VIEW", NEW_RECEIPT.Replace("V002", "V999"));
            Assert.Equal(new[] { "VEN_CODE: DataNotFd V999" }, Screen.Exceptions(cPage));
            Assert.Equal(3, Count("SELECT COUNT(*) FROM GRNHDTM"));
            Assert.Equal(3, Count("SELECT LAST_NO FROM ZZDOCNO"));
        }

        [Fact]
        public void EditAndSaveChangesStoreTheFieldsWithTheChangeUser()
        {
            // Entering UPDATE leaves ordinary fields editable but makes the company field
            // readonly.
            string cPage = _Screen.Post("RETRIEVE", "UPDATE", "Txt_GRNHDTM_REC_NO=GRN000001");
            Assert.Contains("name=\"Txt_GRNHDTM_REFX_NO\" value=\"INV-1001\" size=\"15\">", cPage);
            Assert.Contains("name=\"Txt_GRNHDTM_COMP_CODE\" value=\"C01\" size=\"8\" readonly>", cPage);

            // After the vendor changes to V002, the page must reload that vendor's name and the
            // row must carry the change user and date.
            cPage = _Screen.Post("UPDATE", "VIEW", RECEIPT_1.Replace("V001", "V002") + "&Txt_GRNHDTM_GRN_ODTP_RMKS=Checked");
            Assert.Empty(Screen.Exceptions(cPage));
            Assert.Equal("Globex Trading", Screen.Field(cPage, "Txt_VARIABLE_VEN_NAME01"));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM GRNHDTM WHERE REC_NO = @0 AND GRN_ODTP_RMKS = 'Checked' AND VEN_CODE = 'V002'"
                + " AND ZCHG_USER = 'ADMIN' AND ZCHG_DATE IS NOT NULL", "GRN000001"));
        }

        [Fact]
        public void DeleteRemovesTheReceiptAndItsLinesAndMovesOn()
        {
            // Deleting shows the following receipt and removes the receipt's detail lines with its
            // header; the two GRNDTLM rows left belong to other receipts.
            string cPage = _Screen.Post("DELETE", "VIEW", RECEIPT_1);
            Assert.Empty(Screen.Exceptions(cPage));
            Assert.Equal("GRN000002", Screen.Field(cPage, "Txt_GRNHDTM_REC_NO"));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM GRNHDTM WHERE REC_NO = @0", "GRN000001"));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM GRNDTLM WHERE REC_NO = @0", "GRN000001"));
            Assert.Equal(2, Count("SELECT COUNT(*) FROM GRNDTLM"));
        }

        [Fact]
        public void PostedReceiptCannotBeChangedOrDeleted()
        {
            // GRN000003 is seeded as posted, so update and delete are both refused with Posted and
            // its stored remark stays as it was.
            string cPosted = RECEIPT_1.Replace("GRN000001", "GRN000003") + "&Txt_GRNHDTM_GRN_ODTP_RMKS=Changed";
            Assert.Equal(new[] { "REC_NO: Posted GRN000003" }, Screen.Exceptions(_Screen.Post("UPDATE", "VIEW", cPosted)));
            Assert.Equal(new[] { "REC_NO: Posted GRN000003" }, Screen.Exceptions(_Screen.Post("DELETE", "VIEW", cPosted)));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM GRNHDTM WHERE REC_NO = @0 AND GRN_ODTP_RMKS = 'Posted receipt'", "GRN000003"));
        }

        [Fact]
        public void AUserWithoutTheRightIsRefusedAndNothingChanges()
        {
            // Live block LB0002 stands for CLERK, whose only right on UID08022A is ACCESS, so
            // every writing action fails its right check.
            _Screen.Sql("INSERT INTO ZZLIVEBLOCK VALUES (@0, @1, @2)", "LB0002", "CLERK", "EN");
            _Screen.Sql("INSERT INTO ZZDOCSRIGHT VALUES (@0, @1, @2)", "UID08022A", "CLERK", "ACCESS");
            Assert.Equal(new[] { "UID08022A: NotAddnewRight" }, Screen.Exceptions(_Screen.Post("ADDNEW", "VIEW", NEW_RECEIPT, "LB0002")));
            Assert.Equal(new[] { "UID08022A: NotUpdateRight" }, Screen.Exceptions(_Screen.Post("UPDATE", "VIEW", RECEIPT_1 + "&Txt_GRNHDTM_REFX_NO=X", "LB0002")));
            Assert.Equal(new[] { "UID08022A: NotDeleteRight" }, Screen.Exceptions(_Screen.Post("DELETE", "VIEW", RECEIPT_1, "LB0002")));
            // Posting is checked against the update right.
            Assert.Equal(new[] { "UID08022A: NotUpdateRight" }, Screen.Exceptions(_Screen.Post("USERDEF/POST", "VIEW", RECEIPT_1, "LB0002")));
            Assert.Equal(3, Count("SELECT COUNT(*) FROM GRNHDTM"));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM GRNHDTM WHERE REFX_NO = @0 AND ODTP_STATUS = 'Draft'", "INV-1001"));
            // Even a plain retrieve hides the Security code 1 caption from a user who has only
            // access.
            Assert.DoesNotContain("Security code 1", _Screen.Post("RETRIEVE", "VIEW", RECEIPT_1, "LB0002"));
        }

        [Fact]
        public void DataRightsNarrowWhatRetrieveUpdateAndDeleteReach()
        {
            // GRN000009 carries security code BR, which the default user does not reach, so
            // browse, update and delete all act as if it were absent.
            _Screen.Sql("INSERT INTO GRNHDTM (REC_NO, COMP_CODE, ODTP_STATUS, TRANS_CODE, WH_CODE, ODTP_CODE, TRANS_DATE, VEN_CODE, REFX_NO,"
                + " ZSECURITY_CODE1) VALUES (@0, 'C01', 'Draft', 'GR', 'WH01', 'GRN', '2026-12-01 00:00:00', 'V001', 'BR-1', 'BR')", "GRN000009");
            // GRN000003 is the last reachable receipt, so NEXT reports end of data even though
            // GRN000009 sorts after it.
            Assert.Equal(new[] { "REC_NO: DataEOF DataEOF" }, Screen.Exceptions(_Screen.Post("RETRIEVE/NEXT", "VIEW", "Txt_GRNHDTM_REC_NO=GRN000003")));
            string cOther = RECEIPT_1.Replace("GRN000001", "GRN000009").Replace("INV-1001", "BR-1");
            Assert.Equal(new[] { "REC_NO: DataNotFd" }, Screen.Exceptions(_Screen.Post("UPDATE", "VIEW", cOther + "&Txt_GRNHDTM_GRN_ODTP_RMKS=X")));
            Assert.Equal(new[] { "REC_NO: DataNotFd" }, Screen.Exceptions(_Screen.Post("DELETE", "VIEW", cOther)));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM GRNHDTM WHERE REC_NO = @0 AND GRN_ODTP_RMKS IS NULL", "GRN000009"));
        }
    }
}
