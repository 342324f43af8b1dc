/*
 * Drives the receipt screen end to end. Page puts ZZLiveBlock and the given pairs into a query
 * string, wraps it in an HttpContext with the test's one session, and runs UID02206AUI through
 * OnInit, Process and Render to get the HTML. Post scrapes that HTML's inputs, textareas and
 * selects back into name/value pairs, lets the event arguments, status and changes override them,
 * and hands them to Page. A chain of Post calls therefore replays a user's clicks, and each test
 * checks the rendered fields or the stored rows through TestDb.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using Xunit;

using Ixlelin.UserPanel;

namespace Ixlelin.Tests
{
	/// <summary>
	/// The screen's jobs, each request run as UID02206A.aspx runs it: OnInit, Process, Render on a
	/// constructed HttpContext with the request's values and the user's session.
	/// </summary>
	public class PageTests
	{
		/// <summary>
		/// One session per test instance, shared by every Page call, so whatever the page keeps in
		/// session carries from one request to the next within a test; xUnit builds a new instance,
		/// and so a new session, for each test.
		/// </summary>
		private HttpSessionStateContainer _Session = new HttpSessionStateContainer("test", new SessionStateItemCollection(),
			new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);

		public PageTests()
		{
			// Rebuilds the database from schema and seed before every test, since xUnit constructs
			// the class once per test.
			TestDb.Fresh();
		}

		/// <summary>
		/// The page for the request values cPairs ("name", "value", …) of a user of cLiveBlock.
		/// </summary>
		internal string Page(string cLiveBlock, params string[] cPairs)
		{
			// ZZLiveBlock always comes first and is not encoded; it picks the user, LB-ADMIN or
			// LB-VIEWER in these tests.
			string cQuery = "ZZLiveBlock=" + cLiveBlock;
			// cPairs is read two at a time and must have an even length, or cPairs[i + 1] throws
			// on the last name.
			for (int i = 0; i < cPairs.Length; i += 2)
			{
				// Only values are URL-encoded; for example ("Txt_AREHDTM_CHQ_NO", "Q-1") appends
				// "&Txt_AREHDTM_CHQ_NO=Q-1".
				cQuery += "&" + cPairs[i] + "=" + HttpUtility.UrlEncode(cPairs[i + 1]);
			}
			// Every value travels in the query string, with no form body; the response goes to
			// TextWriter.Null because the HTML is taken from Render instead.
			HttpContext objContext = new HttpContext(new HttpRequest("UID02206A.aspx", "http://127.0.0.1/UID02206A.aspx", cQuery), new HttpResponse(TextWriter.Null));
			// Runs once the request exists, which is when System.Web swaps the configuration, and
			// before the page reads any settings.
			TestDb.KeepAppConfig();
			SessionStateUtility.AddHttpSessionStateToContext(objContext, _Session);
			// Code that reaches for HttpContext.Current sees this request; the finally block
			// clears it even when a step throws.
			HttpContext.Current = objContext;
			try
			{
				UID02206AUI objUI = new UID02206AUI();
				// OnInit, Process and Render are called in the page's own order, and Render writes
				// into a StringWriter that becomes the result.
				objUI.OnInit(objContext);
				objUI.Process();
				StringWriter objHtml = new StringWriter();
				objUI.Render(new HtmlTextWriter(objHtml));
				return objHtml.ToString();
			}
			finally
			{
				HttpContext.Current = null;
			}
		}

		/// <summary>
		/// A postback of the shown page's fields with the event cArgs into status cStatus.
		/// </summary>
		internal string Post(string cLiveBlock, string cShown, string cArgs, string cStatus, params string[] cChanges)
		{
			Dictionary<string, string> objValues = new Dictionary<string, string>();
			// Group 1 is the name, group 2 the value attribute when there is one, and group 3 the
			// text up to the next '<', which is a textarea's content.
			foreach (Match objField in Regex.Matches(cShown, "<(?:input|textarea)[^>]* name=\"([^\"]+)\"[^>]*?(?: value=\"([^\"]*)\"[^>]*)?>([^<]*)"))
			{
				// Checkboxes are posted only when checked, as a browser posts them; every other
				// field is always posted.
				if (!objField.Value.Contains("checkbox") || objField.Value.Contains("checked"))
				{
					objValues[objField.Groups[1].Value] = HttpUtility.HtmlDecode(objField.Groups[2].Success ? objField.Groups[2].Value : objField.Groups[3].Value);
				}
			}
			// The lazy repeat skips options not marked selected, capturing each one's value in
			// group 2, and stops at the first selected option (group 3) or at </select>.
			foreach (Match objSelect in Regex.Matches(cShown, "<select name=\"([^\"]+)\">(?:<option value=\"([^\"]*)\"(?! selected).*?</option>)*?(?:<option value=\"([^\"]*)\" selected|</select>)"))
			{
				// With no selected option, the first option's value is sent, as a browser does.
				objValues[objSelect.Groups[1].Value] = objSelect.Groups[3].Success ? objSelect.Groups[3].Value : objSelect.Groups[2].Captures[0].Value;
			}
			// Page adds ZZLiveBlock itself from cLiveBlock, so the scraped copy is dropped rather
			// than sent twice.
			objValues.Remove("ZZLiveBlock");
			// The event arguments and status come first, then cChanges, so a change can override
			// any scraped field, including these two.
			string[] cSet = new[] { "ZZEventArgs", cArgs, "ZZEventStatus", cStatus }.Concat(cChanges).ToArray();
			for (int i = 0; i < cSet.Length; i += 2)
			{
				objValues[cSet[i]] = cSet[i + 1];
			}
			// The dictionary is flattened back into the name, value, name, value layout that Page
			// reads.
			return Page(cLiveBlock, objValues.SelectMany(v => new[] { v.Key, v.Value }).ToArray());
		}

		internal static string Field(string cHtml, string cName)
		{
			// Returns the HTML-decoded value of the input named "Txt_" + cName, or "" when there
			// is no such input.
			return HttpUtility.HtmlDecode(Regex.Match(cHtml, "name=\"Txt_" + cName + "\"[^>]* value=\"([^\"]*)\"").Groups[1].Value);
		}

		internal static bool Editable(string cHtml, string cName)
		{
			// Also returns true when no such input is found, because the failed match's Value is
			// "".
			return !Regex.Match(cHtml, "<input[^>]* name=\"Txt_" + cName + "\"[^>]*>").Value.Contains("readonly");
		}

		private static void Receipts(int nCount)
		{
			for (int i = 1; i <= nCount; i++)
			{
				// For i = 2 this gives "RC0000000002": Draft, right 50, lines D 100 and C 20. Only
				// the third receipt is Posted, and the numbers have twelve characters only while i
				// is at most 9.
				TestDb.Receipt("RC000000000" + i, i == 3 ? "Posted" : "Draft", 50, "D 100;C " + (10 * i));
			}
		}

		[Fact]
		public void OpeningShowsTheFirstReceiptWithCaptionsTotalsAndTheViewToolbar()
		{
			Receipts(2);
			string cHtml = Page("LB-ADMIN");

			Assert.Equal("RC0000000001", Field(cHtml, "AREHDTM_ARE_NO"));
			Assert.Contains("<th>Company<span class=\"zzreq\">*</span></th>", cHtml);
			// The first receipt has debit 100 and credit 10, so its difference is 100 - 10 = 90.
			Assert.Matches("<hr />.*Debit.*Txt_VARIABLE_ARE_DR_AMT[^>]*value=\"100\".*Credit.*value=\"10\".*Difference.*value=\"90\"", cHtml);
			Assert.Contains(">First</button>", cHtml);
			Assert.Contains(">Edit</button>", cHtml);
			Assert.DoesNotContain(">Save</button>", cHtml);
			// A request carrying lnk_AREHDTM_ARE_NO opens that receipt directly.
			Assert.Equal("RC0000000002", Field(Page("LB-ADMIN", "lnk_AREHDTM_ARE_NO", "RC0000000002"), "AREHDTM_ARE_NO"));
		}

		[Fact]
		public void TheNavigationButtonsMoveThroughTheReceiptsAndSayWhereTheyEnd()
		{
			Receipts(3);
			string cHtml = Post("LB-ADMIN", Page("LB-ADMIN"), "RETRIEVE:LAST", "VIEW");
			Assert.Equal("RC0000000003", Field(cHtml, "AREHDTM_ARE_NO"));
			// Going past the last receipt, or before the first one below, gives a message instead
			// of a move.
			Assert.Contains("Receipt no. is the last record", Post("LB-ADMIN", cHtml, "RETRIEVE:NEXT", "VIEW"));
			cHtml = Post("LB-ADMIN", cHtml, "RETRIEVE:PREV", "VIEW");
			Assert.Equal("RC0000000002", Field(cHtml, "AREHDTM_ARE_NO"));
			cHtml = Post("LB-ADMIN", cHtml, "RETRIEVE:FIRST", "VIEW");
			Assert.Contains("Receipt no. is the first record", Post("LB-ADMIN", cHtml, "RETRIEVE:PREV", "VIEW"));
		}

		[Fact]
		public void AddShowsTheDefaultsRefreshesTheRateAndSavesADraft()
		{
			// DEFAULT with status ADDNEW opens a blank receipt with defaults; the number stays
			// read-only and is filled in only by the save checked further down.
			string cHtml = Post("LB-ADMIN", Page("LB-ADMIN"), "DEFAULT", "ADDNEW");
			Assert.Equal("C01", Field(cHtml, "AREHDTM_COMP_CODE"));
			Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), Field(cHtml, "AREHDTM_TRANS_DATE"));
			Assert.True(Editable(cHtml, "AREHDTM_COMP_CODE"));
			Assert.False(Editable(cHtml, "AREHDTM_ARE_NO"));

			// Blanking the rate while choosing HKD makes the page fetch the rate again, and CUS002
			// fills in the customer's name.
			cHtml = Post("LB-ADMIN", cHtml, "DEFAULT", "ADDNEW", "Txt_AREHDTM_CCY_CODE", "HKD", "Txt_AREHDTM_XCHG_RATE", "", "Txt_AREHDTM_CUS_CODE", "CUS002");
			Assert.Equal("0.12821", Field(cHtml, "AREHDTM_XCHG_RATE"));
			Assert.Equal("Contoso Ltd", Field(cHtml, "VARIABLE_BPN_NAME01"));

			// The failed save's page is only inspected; the retry posts from cHtml, so it starts
			// from the filled-in form.
			string cFailed = Post("LB-ADMIN", cHtml, "ADDNEW", "VIEW", "Txt_AREHDTM_CHQ_NO", "", "Txt_AREHDTM_COMP_CODE", "");
			Assert.Contains("Company must be filled in", cFailed);
			Assert.Contains("Cheque no. must be filled in", cFailed);
			cHtml = Post("LB-ADMIN", cHtml, "ADDNEW", "VIEW", "Txt_AREHDTM_CHQ_NO", "Q-1");
			Assert.Equal("RC0000000001", Field(cHtml, "AREHDTM_ARE_NO"));
			Assert.Equal("Draft|HKD|Q-1", TestDb.Scalar("SELECT ODTP_STATUS || '|' || CCY_CODE || '|' || CHQ_NO FROM AREHDTM"));
		}

		[Fact]
		public void EditSavesTheChangeWithItsStampAndAPostedReceiptIsRefused()
		{
			Receipts(3);
			string cHtml = Post("LB-ADMIN", Page("LB-ADMIN"), "RETRIEVE", "UPDATE");
			Assert.True(Editable(cHtml, "AREHDTM_CHQ_NO"));
			Assert.False(Editable(cHtml, "AREHDTM_COMP_CODE"));
			cHtml = Post("LB-ADMIN", cHtml, "UPDATE", "VIEW", "Txt_AREHDTM_CHQ_NO", "Q-2");
			// The search starts at "Changed by", so the ADMIN it finds is the change stamp and not
			// an earlier mention.
			Assert.Contains(">ADMIN</span>", cHtml.Substring(cHtml.IndexOf("Changed by")));
			Assert.Equal("Q-2", TestDb.Scalar("SELECT CHQ_NO FROM AREHDTM WHERE ARE_NO = 'RC0000000001'"));

			// Receipt 3 is the Posted one, so this save must be refused and the seeded "CHQ-"
			// number kept.
			cHtml = Post("LB-ADMIN", Page("LB-ADMIN", "lnk_AREHDTM_ARE_NO", "RC0000000003"), "RETRIEVE", "UPDATE");
			cHtml = Post("LB-ADMIN", cHtml, "UPDATE", "VIEW", "Txt_AREHDTM_CHQ_NO", "Q-3");
			Assert.Contains("Status is posted and may not be changed or deleted", cHtml);
			Assert.Equal("CHQ-RC0000000003", TestDb.Scalar("SELECT CHQ_NO FROM AREHDTM WHERE ARE_NO = 'RC0000000003'"));

			// From here on, every update of AREHDTM fails with this text, so a database error
			// reaches the page.
			TestDb.Execute("CREATE TRIGGER NoRoom BEFORE UPDATE ON AREHDTM BEGIN SELECT RAISE(ABORT, 'database or disk is full'); END");
			cHtml = Post("LB-ADMIN", Post("LB-ADMIN", Page("LB-ADMIN"), "RETRIEVE", "UPDATE"), "UPDATE", "VIEW", "Txt_AREHDTM_CHQ_NO", "Q-4");
			Assert.Contains("database or disk is full", cHtml);
			// After the failed save the page stays in edit mode with the field still open.
			Assert.True(Editable(cHtml, "AREHDTM_CHQ_NO"));
		}

		[Fact]
		public void DeleteRemovesTheReceiptAndShowsTheNextOne()
		{
			Receipts(2);
			string cHtml = Post("LB-ADMIN", Page("LB-ADMIN"), "DELETE", "VIEW");

			Assert.Equal("RC0000000002", Field(cHtml, "AREHDTM_ARE_NO"));
			Assert.Equal("RC0000000002", TestDb.Scalar("SELECT group_concat(ARE_NO) FROM AREHDTM"));
		}

		[Fact]
		public void CancelLeavesAddingAndEditing()
		{
			Receipts(2);
			string cHtml = Post("LB-ADMIN", Page("LB-ADMIN", "lnk_AREHDTM_ARE_NO", "RC0000000002"), "RETRIEVE", "UPDATE");
			cHtml = Post("LB-ADMIN", cHtml, "RETRIEVE:CANCEL", "VIEW");
			Assert.False(Editable(cHtml, "AREHDTM_CHQ_NO"));
			Assert.Contains(">Add</button>", cHtml);
			// Cancelling an add returns to the first receipt in view mode.
			cHtml = Post("LB-ADMIN", Post("LB-ADMIN", cHtml, "DEFAULT", "ADDNEW"), "RETRIEVE:CANCEL", "VIEW");
			Assert.Equal("RC0000000001", Field(cHtml, "AREHDTM_ARE_NO"));
			Assert.DoesNotContain(">Save</button>", cHtml);
		}

		[Fact]
		public void OnlyTheFullRightsUserSeesTheSecurityCaptionsAndMayChange()
		{
			Receipts(1);
			Assert.Contains("Security code 1", Page("LB-ADMIN"));
			string cHtml = Page("LB-VIEWER");
			Assert.DoesNotContain("Security code 1", cHtml);

			Assert.Contains("may not be added to by this user", Post("LB-VIEWER", cHtml, "ADDNEW", "VIEW"));
			Assert.Contains("may not be changed by this user", Post("LB-VIEWER", cHtml, "UPDATE", "VIEW"));
			Assert.Contains("may not be deleted from by this user", Post("LB-VIEWER", cHtml, "DELETE", "VIEW"));
			// The refusals above leave the one receipt in place: nothing was added or deleted.
			Assert.Equal("1", TestDb.Scalar("SELECT COUNT(*) FROM AREHDTM"));
		}

		[Fact]
		public void AUserDefinedEventLeavesTheReceiptAsItIs()
		{
			Receipts(2);
			string cHtml = Page("LB-ADMIN", "lnk_AREHDTM_ARE_NO", "RC0000000002");
			// USERDEF carries its own arguments after the prefix, and the receipt and its totals
			// must come back unchanged.
			string cAfter = Post("LB-ADMIN", cHtml, "USERDEF:PRINT:A4", "VIEW");

			Assert.Equal("RC0000000002", Field(cAfter, "AREHDTM_ARE_NO"));
			Assert.Equal(Field(cHtml, "VARIABLE_ARE_CR_AMT"), Field(cAfter, "VARIABLE_ARE_CR_AMT"));
		}

		[Fact]
		public void ReturningToTheTabShowsTheReceiptShownLast()
		{
			Receipts(3);
			// The HTML is discarded; only what this visit leaves in the session matters.
			Page("LB-ADMIN", "lnk_AREHDTM_ARE_NO", "RC0000000002");

			Assert.Equal("RC0000000002", Field(Page("LB-ADMIN", "ZZEventArgs", "RETRIEVE:ACTIVETAB"), "AREHDTM_ARE_NO"));

			// A plain lookup, with no column posted, leaves its text out of the column a tab switch restores.
			Page("LB-ADMIN", "ZZEventArgs", "RETRIEVE:LOOKUP", "Txt_Quick_Lookup", "RC0000000003");
			string cHtml = Page("LB-ADMIN", "ZZEventArgs", "RETRIEVE:ACTIVETAB");
			Assert.Equal("RC0000000003", Field(cHtml, "AREHDTM_ARE_NO"));
			// A lookup posted from the form moves to the matching receipt.
			Assert.Equal("RC0000000001", Field(Post("LB-ADMIN", cHtml, "RETRIEVE:LOOKUP", "VIEW", "Txt_Quick_Lookup", "RC0000000001"), "AREHDTM_ARE_NO"));
		}
	}
}
