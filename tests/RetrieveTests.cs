/*
 * Checks how the receipt screen picks which receipt to show: browsing with the RETRIEVE actions, a
 * typed number or link, the quick lookup, a picked grid row, and a restored tab. Each test posts
 * an action with the current receipt number and reads back the shown number through Shown.
 * Browsing follows receipt-number order, and the ZZOrderByAsc setting reverses it.
 */
using System;
using Ixlelin.Framework.Util;
using Xunit;

namespace UID08022A.Tests
{
    public class RetrieveTests : IDisposable
    {
        private readonly Screen _Screen = new Screen();

        public void Dispose()
        {
            _Screen.Dispose();
        }

        private string Shown(string cPage)
        {
            return Screen.Field(cPage, "Txt_GRNHDTM_REC_NO");
        }

        [Fact]
        public void BrowseMovesInReceiptOrder()
        {
            // NEXT and PREV step one receipt from the posted number, while LAST and FIRST jump to
            // the ends of the three seeded receipts.
            Assert.Equal("GRN000002", Shown(_Screen.Post("RETRIEVE/NEXT", "VIEW", "Txt_GRNHDTM_REC_NO=GRN000001")));
            Assert.Equal("GRN000001", Shown(_Screen.Post("RETRIEVE/PREV", "VIEW", "Txt_GRNHDTM_REC_NO=GRN000002")));
            Assert.Equal("GRN000003", Shown(_Screen.Post("RETRIEVE/LAST", "VIEW", "Txt_GRNHDTM_REC_NO=GRN000001")));
            Assert.Equal("GRN000001", Shown(_Screen.Post("RETRIEVE/FIRST", "VIEW", "Txt_GRNHDTM_REC_NO=GRN000003")));
        }

        [Fact]
        public void DescendingOrderSettingReversesBrowsing()
        {
            // With the setting at NO the order is descending, so FIRST gives the highest number
            // and NEXT from GRN000002 gives GRN000001.
            _Screen.Sql("UPDATE ZZSETTING SET SETTING_VALUE = @0 WHERE SETTING_NAME = 'ZZOrderByAsc'", "NO");
            Assert.Equal("GRN000003", Shown(_Screen.Post("RETRIEVE/FIRST", "VIEW", "")));
            Assert.Equal("GRN000001", Shown(_Screen.Post("RETRIEVE/NEXT", "VIEW", "Txt_GRNHDTM_REC_NO=GRN000002")));
        }

        [Fact]
        public void MovingPastEitherEndReportsItAndKeepsTheReceipt()
        {
            string cPage = _Screen.Post("RETRIEVE/NEXT", "VIEW", "Txt_GRNHDTM_REC_NO=GRN000003");
            // The end marker appears twice in the exception, and the page keeps showing the posted
            // receipt.
            Assert.Equal(new[] { "REC_NO: DataEOF DataEOF" }, Screen.Exceptions(cPage));
            Assert.Equal("GRN000003", Shown(cPage));

            cPage = _Screen.Post("RETRIEVE/PREV", "VIEW", "Txt_GRNHDTM_REC_NO=GRN000001");
            Assert.Equal(new[] { "REC_NO: DataBOF DataBOF" }, Screen.Exceptions(cPage));
            Assert.Equal("GRN000001", Shown(cPage));

            // With no receipts left, a browse reports DataBlank instead of an end marker.
            _Screen.Sql("DELETE FROM GRNHDTM");
            Assert.Equal(new[] { "REC_NO: DataBlank DataBlank" }, Screen.Exceptions(_Screen.Post("RETRIEVE/LAST", "VIEW", "")));
        }

        [Fact]
        public void TypedNumberLinkAndCancelOpenAReceipt()
        {
            Assert.Equal("GRN000002", Shown(_Screen.Post("RETRIEVE", "VIEW", "Txt_GRNHDTM_REC_NO=GRN000002")));
            // On a first request, a lnk_ value opens that receipt.
            Assert.Equal("GRN000003", Shown(_Screen.Page("ZZLiveBlock=LB0001&lnk_GRNHDTM_REC_NO=GRN000003")));
            // On a post-back the link no longer overrides the typed number.
            Assert.Equal("GRN000002", Shown(_Screen.Post("RETRIEVE", "VIEW", "Txt_GRNHDTM_REC_NO=GRN000002&lnk_GRNHDTM_REC_NO=GRN000003")));
            // CANCEL from GRN000002 shows GRN000001, not the posted number.
            Assert.Equal("GRN000001", Shown(_Screen.Post("RETRIEVE/CANCEL", "VIEW", "Txt_GRNHDTM_REC_NO=GRN000002")));
        }

        [Fact]
        public void LookupFindsByChosenColumnAnyColumnOrNumber()
        {
            // A chosen column and value move the screen to the first match and narrow the grid,
            // and the column is kept in a hidden ZZP field.
            string cPage = _Screen.Post("RETRIEVE/LOOKUP", "VIEW", "Txt_GRNHDTM_REC_NO=GRN000001&Txt_Quick_Field=GRNHDTM.VEN_CODE&Txt_Quick_Value=V002");
            Assert.Equal("GRN000002", Shown(cPage));
            Assert.Equal(new[] { "GRN000002" }, Screen.Grid(cPage));
            Assert.Equal("GRNHDTM.VEN_CODE", Screen.Field(cPage, "ZZP.UID08022A.column"));

            cPage = _Screen.Post("RETRIEVE/LOOKUP", "VIEW", "Txt_GRNHDTM_REC_NO=GRN000001&Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN&Txt_Quick_Value=Posted");
            Assert.Equal("GRN000003", Shown(cPage));
            Assert.Equal("ZZLOOKUP_ANY_COLUMN", Screen.Field(cPage, "ZZP.UID08022A.column"));

            // With no column the value is matched against receipt numbers, so 0002 finds
            // GRN000002; the lookup text is kept while the column stays empty.
            cPage = _Screen.Post("RETRIEVE/LOOKUP", "VIEW", "Txt_GRNHDTM_REC_NO=GRN000001&Txt_Quick_Value=0002");
            Assert.Equal("GRN000002", Shown(cPage));
            Assert.Equal("0002", Screen.Field(cPage, "ZZP.UID08022A.lookup"));
            Assert.Equal("", Screen.Field(cPage, "ZZP.UID08022A.column"));

            // A lookup with no match keeps the current receipt and empties the grid.
            cPage = _Screen.Post("RETRIEVE/LOOKUP", "VIEW", "Txt_GRNHDTM_REC_NO=GRN000002&Txt_Quick_Field=GRNHDTM.REFX_NO&Txt_Quick_Value=nothing");
            Assert.Equal("GRN000002", Shown(cPage));
            Assert.Empty(Screen.Grid(cPage));
        }

        [Fact]
        public void PickOpensTheRowsReceipt()
        {
            // Each grid row offers its key as this Base64 text, and a pick sends it back as
            // ZZEventOpts.
            string cOpts = ZZGeneral.Base64Encoder("REC_NO=GRN000003");
            Assert.Contains("value=\"" + cOpts + "\"", _Screen.Page("ZZLiveBlock=LB0001"));
            // Escaped because Base64 can contain '+', '/' and '=', which form decoding would
            // otherwise alter.
            Assert.Equal("GRN000003", Shown(_Screen.Post("RETRIEVE/PICKUP", "VIEW", "Txt_GRNHDTM_REC_NO=GRN000001&ZZEventOpts=" + Uri.EscapeDataString(cOpts))));
        }

        [Fact]
        public void ActiveTabRestoresTheSavedLookupAndReceipt()
        {
            // ACTIVETAB rebuilds the screen from the saved ZZP fields: lookup value, column, stage
            // and shown receipt.
            string cPage = _Screen.Post("RETRIEVE/ACTIVETAB", "VIEW", "ZZP.UID08022A.lookup=V002&ZZP.UID08022A.column=GRNHDTM.VEN_CODE"
                + "&ZZP.UID08022A.stage=S1&ZZP.UID08022A.XREC_NO=GRN000002");
            Assert.Equal("GRN000002", Shown(cPage));
            Assert.Equal("V002", Screen.Field(cPage, "Txt_Quick_Value"));
            Assert.Contains("value=\"GRNHDTM.VEN_CODE\" selected", cPage);
            Assert.Equal("S1", Screen.Field(cPage, "ZZVIEW_STAGEU_CODE"));
            Assert.Equal(new[] { "GRN000002" }, Screen.Grid(cPage));
        }
    }
}
