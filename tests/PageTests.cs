/*
 * Checks the rendered receipt page: the first request, the hidden fields that carry state from one
 * post to the next, and the quick filter over the grid. Page makes a first request from a query
 * string, while Post makes a post-back. Field, Grid and Exceptions read values back out of the
 * returned HTML.
 */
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
        public void FirstRequestShowsTheFirstReceiptItsCaptionsAndTheGrid()
        {
            // A first request opens on the first receipt and lists every reachable receipt in the
            // grid.
            string cPage = _Screen.Page("ZZLiveBlock=LB0001");
            Assert.Equal("GRN000001", Screen.Field(cPage, "Txt_GRNHDTM_REC_NO"));
            Assert.Equal("Acme Supplies", Screen.Field(cPage, "Txt_VARIABLE_VEN_NAME01"));
            Assert.Equal("2026-11-02", Screen.Field(cPage, "Txt_GRNHDTM_TRANS_DATE"));
            Assert.Contains("<th>Receipt no.</th>", cPage);
            Assert.Contains("<th>Security code 1</th>", cPage);
            Assert.Contains("value=\"RETRIEVE/NEXT\"", cPage);
            Assert.Equal(new[] { "GRN000001", "GRN000002", "GRN000003" }, Screen.Grid(cPage));
            Assert.Equal("LB0001", Screen.Field(cPage, "ZZLiveBlock"));
            Assert.Empty(Screen.Exceptions(cPage));
        }

        [Fact]
        public void UnknownLiveBlockShowsNotAccessRightAndNoRecord()
        {
            string cPage = _Screen.Page("ZZLiveBlock=NOBODY");
            // An unknown live block gets no record, no grid rows and no security caption, only the
            // NotAccessRight exception.
            Assert.Equal(new[] { "UID08022A: NotAccessRight" }, Screen.Exceptions(cPage));
            Assert.Equal("", Screen.Field(cPage, "Txt_GRNHDTM_REC_NO"));
            Assert.Empty(Screen.Grid(cPage));
            Assert.DoesNotContain("Security code 1", cPage);
        }

        [Fact]
        public void StateTravelsAsHiddenFieldsButTheEventDoesNot()
        {
            // ZZEventOpts is sent so the test can show that event values are not echoed into the
            // next page.
            string cPage = _Screen.Post("RETRIEVE/NEXT", "VIEW", "Txt_GRNHDTM_REC_NO=GRN000001&ZZEventOpts=X");
            Assert.Equal("GRN000002", Screen.Field(cPage, "Txt_GRNHDTM_REC_NO"));
            Assert.Equal("VIEW", Screen.Field(cPage, "ZZVIEW_STATUS_CODE"));
            Assert.Equal("YES", Screen.Field(cPage, "IsPostBack"));
            // The shown receipt number is kept in a hidden ZZP field so the next request can
            // restore it.
            Assert.Equal("GRN000002", Screen.Field(cPage, "ZZP.UID08022A.XREC_NO"));
            Assert.DoesNotContain("type=\"hidden\" name=\"ZZEvent", cPage);
        }

        [Fact]
        public void GridFiltersByAnyColumnOneColumnOrAList()
        {
            Assert.Equal(new[] { "GRN000002" }, Screen.Grid(_Screen.Page("ZZLiveBlock=LB0001&Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN&Txt_Quick_Value=Consign")));
            Assert.Equal(new[] { "GRN000001", "GRN000003" }, Screen.Grid(_Screen.Page("ZZLiveBlock=LB0001&Txt_Quick_Field=GRNHDTM.VEN_CODE&Txt_Quick_Value=V001")));
            // A field list that starts with ';' searches each named column, here status or
            // reference, for the value.
            Assert.Equal(new[] { "GRN000003" }, Screen.Grid(_Screen.Page("ZZLiveBlock=LB0001&Txt_Quick_Field=;GRNHDTM.ODTP_STATUS;GRNHDTM.REFX_NO&Txt_Quick_Value=Posted")));
            // A value holding quote and comment characters matches no receipt rather than widening
            // the filter.
            Assert.Empty(Screen.Grid(_Screen.Page("ZZLiveBlock=LB0001&Txt_Quick_Field=GRNHDTM.REC_NO&Txt_Quick_Value=' OR 1=1 --")));
        }
    }
}
