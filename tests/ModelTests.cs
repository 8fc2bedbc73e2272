using System;
using System.Linq;
using Ixlelin.Framework.Business;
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
            oModel.Trans.Commit();
            oModel.Trans.Close();

            UID08022AE oFound = _Screen.Model().Retrieves(new XEventArgs(), new UID08022AE { REC_NO = oAdded.REC_NO });
            Assert.Equal("Verified", oFound.DATA_STATUS_CODE);
            Assert.Equal("GRN000004", oFound.REC_NO);
            Assert.Equal("Goods receipt", oFound.TRANS_NAME01);
            Assert.Equal("Main warehouse", oFound.WH_NAME01);
            Assert.Equal("Globex Trading", oFound.VEN_NAME01);
            Assert.Equal(new DateTime(2026, 12, 1), oFound.TRANS_DATE);
        }
    }
}
