/*
 * Tests, against the database, the framework pieces the model relies on. Each test gets four
 * receipts with rights 50, 65, 80 and 95, where only the 95 receipt is Posted and the 65 receipt
 * has a remark with a percent sign, plus a writable StreamContext that Dispose closes. Count gives
 * a user's ZZDataPermission one of its conditions on an AREHDTM query and counts the rows. The
 * other tests cover status rules, order numbering, list filters and conversion of empty text.
 */
using System;
using System.Linq;
using Xunit;

using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;

namespace Ixlelin.Tests
{
	/// <summary>
	/// The rules the model's jobs rest on: data rights, status rules, the counter, the list's
	/// filters and the conversions of empty text.
	/// </summary>
	public class RulesTests : IDisposable
	{
		/// <summary>
		/// One connection per test, opened in the constructor and closed in Dispose.
		/// </summary>
		private StreamContext _Trans;

		public RulesTests()
		{
			TestDb.Fresh();
			foreach (int nRight in new[] { 50, 65, 80, 95 })
			{
				// The numbers follow the rights, such as "RC0000000050"; the empty line list adds
				// no detail rows.
				TestDb.Receipt("RC00000000" + nRight, nRight == 95 ? "Posted" : "Draft", nRight, "");
			}
			// The percent sign lets the filter test show that a value is matched as plain text.
			TestDb.Execute("UPDATE AREHDTM SET ARE_ODTP_RMKS = '50% off' WHERE ARE_NO = 'RC0000000065'");
			_Trans = new StreamContext(ZZGeneral.DbName());
			_Trans.Writeable = true;
		}

		public void Dispose()
		{
			_Trans.Close();
		}

		private int Count(string cLOGON_ID, Action<ZZDataPermission, Condition> objLimit)
		{
			ZZDataPermission objPermission = new ZZDataPermission();
			objPermission.Trans = _Trans;
			objPermission.ZZLOGON_ID = cLOGON_ID;
			objPermission.TABLE_NAME = "AREHDTM";
			CriteriaRetrieve objCriteria = new CriteriaRetrieve(typeof(AREHDTMEntity));
			// objLimit adds the permission's condition to the query before it runs, so the count
			// reflects only that activity's limit.
			objLimit(objPermission, objCriteria.NewCondition());
			return _Trans.RetrieveEntitys(objCriteria).Count;
		}

		[Fact]
		public void DataRightsLimitEachActivityToItsOwnRightAndOnlyWhereTheUserHasARow()
		{
			// ADMIN keeps fewer rows for each stricter activity: 3 to view, 2 to change and 1 to
			// delete, out of the four.
			Assert.Equal(3, Count("ADMIN", (p, c) => p.AccessCondition(c)));
			Assert.Equal(2, Count("ADMIN", (p, c) => p.UpdateCondition(c)));
			Assert.Equal(1, Count("ADMIN", (p, c) => p.DeleteCondition(c)));
			// VIEWER is not limited at all and sees all four, in line with the test's claim that
			// limits apply only where the user has a row.
			Assert.Equal(4, Count("VIEWER", (p, c) => p.AccessCondition(c)));
		}

		[Fact]
		public void AStatusRuleRefusesOnlyItsActivityInItsStatus()
		{
			ZZStatusCheck objCheck = new ZZStatusCheck();
			objCheck.Trans = _Trans;

			Assert.True(objCheck.Validate("ODTP_CODE_HD", "Posted", "ADDNEW"));
			Assert.True(objCheck.Validate("ODTP_CODE_HD", "Draft", "DELETE"));
			// Only the pairing of Posted with DELETE is refused; Caption then names the rule that
			// refused it.
			Assert.False(objCheck.Validate("ODTP_CODE_HD", "Posted", "DELETE"));
			Assert.Equal("StatusPosted", objCheck.Caption);
		}

		[Fact]
		public void EachCounterStartsAtOneAndCountsOnItsOwn()
		{
			Func<string, string, string> Next = (cComp, cType) =>
			{
				ZZHDKeyLib objKey = new ZZHDKeyLib();
				objKey.Trans = _Trans;
				objKey.COMP_CODE = cComp;
				objKey.ODTP_CODE = cType;
				objKey.ODTP_CLASS_CODE = "ARE";
				objKey.Process();
				return objKey.ORD_NO;
			};

			Assert.Equal("RC0000000001", Next("C01", "RC"));
			Assert.Equal("RD0000000001", Next("C01", "RD"));
			Assert.Equal("RC0000000001", Next("C02", "RC"));
			// The second call for C01/RC gives 2, while C02/RC and C01/RD each started at 1, so
			// every company and type has its own count.
			Assert.Equal("RC0000000002", Next("C01", "RC"));
		}

		[Fact]
		public void ListFiltersMatchContainedTextLiterallyInOneOrAnyColumn()
		{
			Func<string, string, string, string[]> Rows = (cKind, cColumns, cValue) =>
			{
				ZZSQLStatement objStatement = new ZZSQLStatement();
				objStatement.Trans = _Trans;
				// With Restrict at 3, the unfiltered queries below return three of the four
				// receipts.
				objStatement.Restrict = 3;
				objStatement.Process("QID02206A");
				objStatement.oZZQLite.AddXWhereClause(cKind, cColumns, cValue);
				objStatement.oZZQLite.Make();
				QueryRows objRows = new QueryRows(_Trans);
				objRows.CommandText = objStatement.oZZQLite.SQLStatement;
				objRows.Open();
				string cResult = "";
				for (; !objRows.EOF; objRows.MoveNext())
				{
					cResult += objRows.getValue("ARE_NO") + " ";
				}
				return cResult.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			};

			// An empty value adds no filter.
			Assert.Equal(3, Rows("", "AREHDTM.ARE_NO", "").Length);
			Assert.Equal(3, Rows("", "", "50").Length);
			// "0%" matches only the remark "50% off", so % is not treated as a wildcard.
			Assert.Equal(new[] { "RC0000000065" }, Rows("", "AREHDTM.ARE_ODTP_RMKS", "0%"));
			// Any-column lookup: RC0000000050 matches through its number and RC0000000065 through
			// its remark "50% off".
			Assert.Equal(new[] { "RC0000000050", "RC0000000065" }, Rows("ZZLOOKUP_ANY_COLUMN", ";AREHDTM.ARE_NO;AREHDTM.ARE_ODTP_RMKS", "50"));
		}

		[Fact]
		public void EmptyTextConvertsToTheEmptyValueOfEachType()
		{
			XConvert objConvert = new XConvert();

			Assert.Equal(0m, objConvert.ToDecimal(""));
			Assert.Equal(DateTime.MinValue, objConvert.ToDateTime(""));
			Assert.False(objConvert.ToBoolean(""));
			Assert.True(objConvert.ToBoolean("on"));
			// DateTime.MinValue is the empty date, so it converts back to "", while a real date
			// becomes yyyy-MM-dd.
			Assert.Equal("", objConvert.ToDateTimeString(DateTime.MinValue));
			Assert.Equal("", objConvert.ToString(DateTime.MinValue));
			Assert.Equal("2026-05-01", objConvert.ToString(new DateTime(2026, 5, 1)));
		}
	}
}
