using System;
using Xunit;

namespace UID08022A.Tests
{
    public class PageTests : IDisposable
    {
        private readonly Screen _Screen = new Screen();

        public void Dispose()
        {
            _Screen.Dispose();
        }

        [Fact]
        public void FirstRequestShowsTheFirstReceiptAndTheGrid()
        {
            string cPage = _Screen.Page("ZZLiveBlock=LB0001");
            Assert.Contains("name=\"Txt_GRNHDTM_REC_NO\" value=\"GRN000001\"", cPage);
            Assert.Contains("Acme Supplies", cPage);
            Assert.Contains("<td>GRN000003</td>", cPage);
        }
    }
}
