/*
 * Exercises the receipt model directly, below the page layer, by calling Verify, AddNew, Retrieves
 * and Search on models that Screen.Model builds. Results are read from the returned entity's
 * fields, its Exceptions and its Wxf grid. A model works inside a transaction exposed as Trans, so
 * AddNew's insert is committed and closed before a second model reads it back. Model also takes a
 * live block, and an unknown one yields a model without the access right.
 */
using System;
using System.Linq;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace UID08022A.Tests
{
    public class ModelTests : IDisposable
    {
        private readonly Screen _Screen = new Screen();

        public void Dispose()
        {
            _Screen.Dispose();
        }

        /// <summary>
        /// A receipt complete enough to pass verification; REC_NO is left empty so AddNew assigns
        /// it.
        /// </summary>
        private static UID08022AE Receipt()
        {
            return new UID08022AE { COMP_CODE = "C01", TRANS_CODE = "GR", WH_CODE = "WH01", ODTP_CODE = "GRN",
                TRANS_DATE = new DateTime(2026, 12, 1), VEN_CODE = "V002", REFX_NO = "INV-9" };
        }

        [Fact]
        public void VerifyReportsEachMissingFieldAndEachUnknownCode()
        {
            UID08022AE oEmpty = new UID08022AE { ATVT_CODE = "ADDNEW" };
            oEmpty = _Screen.Model().Verify(oEmpty);
            // Missing fields are reported in field order. WH_CODE is absent here because an empty
            // warehouse is not DataMiss, yet an unknown warehouse that is given is DataNotFd
            // below.
            Assert.Equal(new[] { "COMP_CODE", "TRANS_CODE", "ODTP_CODE", "TRANS_DATE", "VEN_CODE", "REFX_NO" },
                oEmpty.Exceptions.Where(e => e.Logistic == "DataMiss").Select(e => e.Name));

            UID08022AE oUnknown = new UID08022AE { ATVT_CODE = "ADDNEW", COMP_CODE = "C99", TRANS_CODE = "XX", WH_CODE = "WH99",
                ODTP_CODE = "ZZZ", TRANS_DATE = DateTime.Today, VEN_CODE = "V999", REFX_NO = "R" };
            oUnknown = _Screen.Model().Verify(oUnknown);
            Assert.Equal(new[] { "COMP_CODE", "TRANS_CODE", "WH_CODE", "ODTP_CODE", "VEN_CODE" },
                oUnknown.Exceptions.Where(e => e.Logistic == "DataNotFd").Select(e => e.Name));
        }

        [Fact]
        public void AddedReceiptComesBackWithItsNames()
        {
            UID08022AM oModel = _Screen.Model();
            UID08022AE oAdded = oModel.AddNew(Receipt());
            Assert.Empty(oAdded.Exceptions);
            // Without Commit the insert would not outlast the transaction, and the second model
            // could not find GRN000004.
            oModel.Trans.Commit();
            oModel.Trans.Close();

            UID08022AE oFound = _Screen.Model().Retrieves(new XEventArgs(), new UID08022AE { REC_NO = oAdded.REC_NO });
            // Retrieves fills the name fields from the codes and marks the record Verified.
            Assert.Equal("Verified", oFound.DATA_STATUS_CODE);
            Assert.Equal("GRN000004", oFound.REC_NO);
            Assert.Equal("Goods receipt", oFound.TRANS_NAME01);
            Assert.Equal("Main warehouse", oFound.WH_NAME01);
            Assert.Equal("Globex Trading", oFound.VEN_NAME01);
            Assert.Equal(new DateTime(2026, 12, 1), oFound.TRANS_DATE);
        }

        [Fact]
        public void SearchReturnsTheRowsTheFiltersMatchWithTheirKeys()
        {
            XEventArgs oArgs = new XEventArgs { Top = 10 };
            // T1 names the column and V1 the value to match; a further numbered pair, such as
            // T3/V3 below, narrows the result.
            oArgs.Data["T1"] = "GRNHDTM.VEN_CODE";
            oArgs.Data["V1"] = "V001";
            UID08022AE oFound = _Screen.Model().Search(oArgs, new UID08022AE());
            Assert.Equal(new object[] { "GRN000001", "GRN000003" }, oFound.Wxf.Rows.Select(r => r["REC_NO"]));
            // PK_DATA holds the row key as Base64 of name=value, the form Spliter decodes, so a
            // page can hand it back to open the row.
            Assert.Equal(ZZGeneral.Base64Encoder("REC_NO=GRN000001"), oFound.Wxf.Rows[0]["PK_DATA"]);
            Assert.Equal("INV-1001", oFound.Wxf.Rows[0]["REFX_NO"]);
            Assert.Equal(9, oFound.Wxf.Columns.Count);

            oArgs.Data["T3"] = "GRNHDTM.ODTP_STATUS";
            oArgs.Data["V3"] = "Posted";
            Assert.Equal(new object[] { "GRN000003" }, _Screen.Model().Search(oArgs, new UID08022AE()).Wxf.Rows.Select(r => r["REC_NO"]));

            oArgs.Data["V1"] = "V999";
            Assert.Empty(_Screen.Model().Search(oArgs, new UID08022AE()).Wxf.Rows);
        }

        [Fact]
        public void SearchReadsTopPlusOneRowsAndNeedsTheAccessRight()
        {
            // Adds ten bare receipts, GRN000010 to GRN000019, as i runs from 10 to 19.
            _Screen.Sql("WITH RECURSIVE n(i) AS (SELECT 10 UNION ALL SELECT i + 1 FROM n WHERE i < 19)"
                + " INSERT INTO GRNHDTM (REC_NO) SELECT @0 || i FROM n", "GRN0000");
            // Search reads Top plus one rows: Top 1 gives 2, while Top 20 gives all 13 (3 seeded
            // plus these 10), since fewer than 21 exist.
            Assert.Equal(2, _Screen.Model().Search(new XEventArgs { Top = 1 }, new UID08022AE()).Wxf.Rows.Count);
            Assert.Equal(13, _Screen.Model().Search(new XEventArgs { Top = 20 }, new UID08022AE()).Wxf.Rows.Count);
            // Live block NOBODY lacks the access right, so the refusal is the only exception and
            // the grid comes back empty rather than null.
            UID08022AE oRefused = _Screen.Model("NOBODY").Search(new XEventArgs { Top = 10 }, new UID08022AE());
            Assert.Equal("NotAccessRight", oRefused.Exceptions.Single().Logistic);
            Assert.Empty(oRefused.Wxf.Rows);
        }
    }
}
