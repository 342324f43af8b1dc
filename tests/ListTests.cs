/*
 * Drives the receipt page through PageTests' Page and Post and checks the returned HTML with
 * substrings and regular expressions. The constructor seeds seventeen draft receipts, two of them
 * remarked 'urgent', so every test starts from the same list. ListedReceipts turns a page into its
 * receipt numbers in row order, which lets tests check paging, filtering and order with a single
 * array comparison.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Ixlelin.Tests
{
	/// <summary>
	/// The list, the lookup, the pick lists, the dependencies and the custom fields of the page.
	/// </summary>
	public class ListTests
	{
		private PageTests _Page = new PageTests();

		public ListTests()
		{
			// i.ToString("00") gives "01" to "17", so the keys run RC0000000001 to RC0000000017
			// and all have the same length.
			for (int i = 1; i <= 17; i++)
			{
				TestDb.Receipt("RC00000000" + i.ToString("00"), "Draft", 50, "");
			}
			// These two receipts are the only rows the 'urgent' lookups and quick searches below
			// are expected to find.
			TestDb.Execute("UPDATE AREHDTM SET ARE_ODTP_RMKS = 'urgent' WHERE ARE_NO IN ('RC0000000005', 'RC0000000016')");
		}

		private static string[] ListedReceipts(string cHtml)
		{
			// Only rows whose first cell is a receipt number are captured, so header rows and
			// pager links are skipped.
			return Regex.Matches(cHtml, "<tr[^>]*><td>(RC\\d+)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
		}

		[Fact]
		public void TheListShowsAPageOfCaptionedReceiptsWithTheShownOneMarkedAndLinksToTheOthers()
		{
			string cHtml = _Page.Page("LB-ADMIN", "lnk_AREHDTM_ARE_NO", "RC0000000002");

			// 15 of the 17 receipts fit on the first page, which leaves RC0000000016 and
			// RC0000000017 for page 2.
			Assert.Equal(15, ListedReceipts(cHtml).Length);
			Assert.Contains("<th>Receipt no.</th><th>Company</th>", cHtml);
			Assert.Matches("<tr class=\"zzsel\"[^>]*><td>RC0000000002</td>", cHtml);
			// The current page is expected in bold and every other page as a link that calls
			// ZZPage with the list name Wxf.
			Assert.Contains("<b>1</b> <a href=\"#\" onclick=\"ZZPage('Wxf',2);", cHtml);
			Assert.Equal(new[] { "RC0000000016", "RC0000000017" }, ListedReceipts(_Page.Page("LB-ADMIN", "Wxf_PAGE", "2")));
		}

		[Fact]
		public void ThePageStaysWithinTheListAndAnOptionWithColumnsSearchesThoseColumns()
		{
			// A page past the end is expected to show the last page (2 here), and page 0 the
			// first.
			Assert.Equal(new[] { "RC0000000016", "RC0000000017" }, ListedReceipts(_Page.Page("LB-ADMIN", "Wxf_PAGE", "99")));
			Assert.Equal("RC0000000001", ListedReceipts(_Page.Page("LB-ADMIN", "Wxf_PAGE", "0"))[0]);
			// A field value that starts with ';' lists several columns to search. 'urgent' is
			// found only in ARE_ODTP_RMKS, so searching CHQ_NO alone finds nothing.
			Assert.Equal(new[] { "RC0000000005", "RC0000000016" },
				ListedReceipts(_Page.Page("LB-ADMIN", "Txt_Quick_Field", ";AREHDTM.CHQ_NO;AREHDTM.ARE_ODTP_RMKS", "Txt_Quick_Lookup", "urgent")));
			Assert.Empty(ListedReceipts(_Page.Page("LB-ADMIN", "Txt_Quick_Field", ";AREHDTM.CHQ_NO", "Txt_Quick_Lookup", "urgent")));
		}

		[Fact]
		public void AClickOnARowOpensThatReceipt()
		{
			string cHtml = _Page.Page("LB-ADMIN");
			// The third ZZEvent argument on the row of RC0000000007 is its pick key. Posting it
			// back as ZZEventOpts must load that receipt.
			string cPick = Regex.Match(cHtml, "onclick=\"ZZEvent\\('RETRIEVE:PICKUP','VIEW','([^']+)'\\)\"><td>RC0000000007<").Groups[1].Value;

			Assert.Equal("RC0000000007", PageTests.Field(_Page.Post("LB-ADMIN", cHtml, "RETRIEVE:PICKUP", "VIEW", "ZZEventOpts", cPick), "AREHDTM_ARE_NO"));
		}

		[Fact]
		public void LookupInAnyColumnLoadsTheFirstMatchFiltersTheListAndSurvivesATabSwitch()
		{
			string cHtml = _Page.Page("LB-ADMIN");
			// With the any-column setting on, the lookup field is a hidden input that carries the
			// setting's code rather than a column name.
			Assert.Contains("<input type=\"hidden\" name=\"Txt_Quick_Field\" value=\"ZZLOOKUP_ANY_COLUMN\" />", cHtml);
			cHtml = _Page.Post("LB-ADMIN", cHtml, "RETRIEVE:LOOKUP", "VIEW", "Txt_Quick_Lookup", "urgent");

			Assert.Equal("RC0000000005", PageTests.Field(cHtml, "AREHDTM_ARE_NO"));
			Assert.Equal(new[] { "RC0000000005", "RC0000000016" }, ListedReceipts(cHtml));
			// An ACTIVETAB reload must keep the lookup text, the loaded receipt and the filtered
			// list.
			cHtml = _Page.Page("LB-ADMIN", "ZZEventArgs", "RETRIEVE:ACTIVETAB");
			Assert.Contains("name=\"Txt_Quick_Lookup\" value=\"urgent\"", cHtml);
			Assert.Equal("RC0000000005", PageTests.Field(cHtml, "AREHDTM_ARE_NO"));
			Assert.Equal(new[] { "RC0000000005", "RC0000000016" }, ListedReceipts(cHtml));
		}

		[Fact]
		public void LookupInAChosenColumnSearchesOnlyThatColumn()
		{
			// With the setting off, the page is expected to offer a select of columns in place of
			// the hidden field.
			TestDb.Execute("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZLOOKUP_ANY_COLUMN'");
			string cHtml = _Page.Page("LB-ADMIN");
			Assert.Contains("<select name=\"Txt_Quick_Field\"><option value=\"AREHDTM.ARE_NO\">Receipt no.</option>", cHtml);
			Assert.DoesNotContain("ZZLOOKUP_ANY_COLUMN", cHtml);

			// Cheque numbers are "CHQ-" plus the receipt number, so "16" occurs only in
			// RC0000000016's cheque.
			cHtml = _Page.Post("LB-ADMIN", cHtml, "RETRIEVE:LOOKUP", "VIEW", "Txt_Quick_Lookup", "16", "Txt_Quick_Field", "AREHDTM.CHQ_NO");
			Assert.Equal("RC0000000016", PageTests.Field(cHtml, "AREHDTM_ARE_NO"));
			Assert.Equal(new[] { "RC0000000016" }, ListedReceipts(cHtml));
			cHtml = _Page.Page("LB-ADMIN", "ZZEventArgs", "RETRIEVE:ACTIVETAB");
			Assert.Contains("<option value=\"AREHDTM.CHQ_NO\" selected=\"selected\">", cHtml);
			Assert.Equal(new[] { "RC0000000016" }, ListedReceipts(cHtml));
			// The chosen column survives the tab switch, so 'urgent' is searched in CHQ_NO only
			// and finds nothing.
			Assert.Empty(ListedReceipts(_Page.Post("LB-ADMIN", cHtml, "RETRIEVE:LOOKUP", "VIEW", "Txt_Quick_Lookup", "urgent")));
		}

		[Fact]
		public void EachCodeBoxOffersItsValuesToPickWhenEditable()
		{
			string cHtml = _Page.Page("LB-ADMIN");
			// Pick lists are expected only once the boxes are editable, after ADDNEW. Each list is
			// named after its box with a _Brw suffix and holds that master's codes.
			Assert.DoesNotContain("<datalist", cHtml);
			cHtml = _Page.Post("LB-ADMIN", cHtml, "DEFAULT", "ADDNEW");

			Assert.Contains("<datalist id=\"Txt_AREHDTM_COMP_CODE_Brw\"><option value=\"C01\"></option><option value=\"C02\"></option></datalist>", cHtml);
			Assert.Contains("<datalist id=\"Txt_AREHDTM_ODTP_CODE_Brw\"><option value=\"RC\"></option><option value=\"RD\"></option></datalist>", cHtml);
			Assert.Contains("<datalist id=\"Txt_AREHDTM_CCY_CODE_Brw\"><option value=\"EUR\"></option><option value=\"HKD\"></option><option value=\"USD\"></option></datalist>", cHtml);
			Assert.Contains("<datalist id=\"Txt_AREHDTM_CUS_CODE_Brw\"><option value=\"CUS001\"></option><option value=\"CUS002\"></option></datalist>", cHtml);
		}

		[Fact]
		public void TheDependentBoxesAreClearedWhenTheirMasterChanges()
		{
			string cHtml = _Page.Page("LB-ADMIN");

			// ZZDepend takes the dependent box first and its master second.
			Assert.Contains("ZZDepend('Txt_VARIABLE_BPN_NAME01','Txt_AREHDTM_CUS_CODE');", cHtml);
			Assert.Contains("ZZDepend('Txt_AREHDTM_XCHG_RATE','Txt_AREHDTM_CCY_CODE');", cHtml);
			Assert.Contains("m.addEventListener('change', function () { var c = ZZForm().elements[control]; if (c) c.value = ''; });", cHtml);
		}

		[Fact]
		public void CustomFieldsAppearAtTheirOrdinalTypedCaptionedAndCompulsory()
		{
			// Adds four custom fields of different kinds. The assertions expect DUE before Cheque
			// no., PAID after Remarks, QTY captioned from lbl_CHQ_NO, and REF as a plain
			// 20-character box.
			TestDb.Execute("INSERT INTO ZZCDF VALUES ('UID02206A', 'DUE', 'D', 0, 0, 'ADDNEW', 0, '', 'Due date', 110000), "
				+ "('UID02206A', 'PAID', 'L', 0, 0, 'ADDNEW', 1, '', 'Paid', 126500), ('UID02206A', 'QTY', 'N', 8, 2, 'ADDNEW', 1, 'lbl_CHQ_NO', '', 126600), "
				+ "('UID02206A', 'REF', '', 20, 0, 'ADDNEW', 1, '', 'Reference', 126700)");
			string cHtml = _Page.Page("LB-ADMIN");

			Assert.Matches("Customer name.*<th>Due date<span class=\"zzreq\">\\*</span></th>[^/]*name=\"Txt_CDF_DUE\"[^>]* title=.*Cheque no\\.</th>", cHtml);
			// An 'L' field is expected as a hidden input followed by a check box, and an 'N' field
			// as a text box with the zznum class.
			Assert.Matches("Remarks.*<th>Paid</th><td[^>]*><input type=\"hidden\" name=\"Txt_CDF_PAID\"[^>]*><input type=\"checkbox\"", cHtml);
			Assert.Matches("<th>Cheque no\\.</th><td[^>]*><input type=\"text\" name=\"Txt_CDF_QTY\"[^>]* class=\"zznum\"", cHtml);
			Assert.Matches("<th>Reference</th><td[^>]*><input type=\"text\" name=\"Txt_CDF_REF\" id=\"Txt_CDF_REF\" maxlength=\"20\" size=\"20\" readonly=\"readonly\" value=\"\" />.*Debit", cHtml);
		}
	}
}
