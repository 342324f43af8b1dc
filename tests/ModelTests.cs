/*
 * Runs the jobs of the UID02206AM model directly on fresh seed data, each test building a model
 * for a live block through TestDb.Model, which also hands back the StreamContext. Model() closes
 * any earlier context before opening a new one, so a test can seed rows between models. Writes are
 * read back through TestDb.Scalar only after _Trans.Commit. Dispose closes the context, and
 * StreamContext.Close rolls back whatever was not committed. Errors flattens an entity's
 * exceptions to "Name:Logistic" strings so their order can be compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;

namespace Ixlelin.Tests
{
	/// <summary>
	/// The jobs of UID02206AM on the seed data, each through the model as the page handler runs it.
	/// </summary>
	public class ModelTests : IDisposable
	{
		private StreamContext _Trans;

		public ModelTests()
		{
			TestDb.Fresh();
		}

		public void Dispose()
		{
			// Close rolls back uncommitted work, so writes from a test that did not commit are
			// dropped here.
			if (_Trans != null)
			{
				_Trans.Close();
			}
		}

		private UID02206AM Model(string cLiveBlock = "LB-ADMIN")
		{
			// Closing first rolls back and releases the previous context's transaction, so each
			// model starts on a connection of its own.
			if (_Trans != null)
			{
				_Trans.Close();
			}
			return TestDb.Model(cLiveBlock, out _Trans);
		}

		/// <summary>
		/// Only the event code is set; Data and Top keep the values a new XEventArgs has.
		/// </summary>
		private static XEventArgs Event(string cCode)
		{
			XEventArgs objArgs = new XEventArgs();
			objArgs.UDEF_CODE = cCode;
			return objArgs;
		}

		/// <summary>
		/// Sets exactly the eight fields whose absence AddNew reports, with codes that exist in the
		/// seed masters, so AddNew on this entity is expected to pass validation.
		/// </summary>
		private static UID02206AE Filled()
		{
			UID02206AE objEntity = new UID02206AE();
			objEntity.COMP_CODE = "C01";
			objEntity.ODTP_CODE = "RC";
			objEntity.CCY_CODE = "HKD";
			objEntity.XCHG_RATE = 0.5m;
			objEntity.CUS_CODE = "CUS002";
			objEntity.CHQ_NO = "Q-9";
			objEntity.TRANS_DATE = new DateTime(2026, 5, 1);
			objEntity.EFFECT_DATE = new DateTime(2026, 5, 2);
			return objEntity;
		}

		private static string[] Errors(UID02206AE objEntity)
		{
			return objEntity.Exceptions.Select(e => e.Name + ":" + e.Logistic).ToArray();
		}

		[Fact]
		public void RetrievesFirstSumsTheLinesAndReadsRateAndName()
		{
			// The lines read "D 100;D -20;C 50": debits 100 + (-20) = 120, credit 50, and the
			// difference 120 - 50 = 70.
			TestDb.Receipt("RC0000000001", "Draft", 50, "D 100;D -20;C 50");
			UID02206AE objEntity = Model().Retrieves(Event("FIRST"), new UID02206AE());

			Assert.Equal("Verified", objEntity.DATA_STATUS_CODE);
			Assert.Equal(120m, objEntity.ARE_DR_AMT);
			Assert.Equal(50m, objEntity.ARE_CR_AMT);
			Assert.Equal(70m, objEntity.DIFF_DET_AMT);
			// The rate and the customer's name are not stored on the receipt; they are expected to
			// be read from the seed masters of its currency and customer.
			Assert.Equal(1.08m, objEntity.XCHG_RATE);
			Assert.Equal("Northwind Traders", objEntity.BPN_NAME01);
		}

		[Fact]
		public void DefaultFillsEmptyFieldsKeepsTypedOnesAndFollowsTheMasters()
		{
			UID02206AE objEntity = new UID02206AE();
			objEntity.CHQ_NO = "typed";
			objEntity.CUS_CODE = "CUS001";
			// CHQ_NO was typed and must be kept. Empty fields get defaults, and CUS_CODE CUS001 is
			// expected to bring its currency USD at rate 1 and its name.
			objEntity = Model().Default(objEntity);

			Assert.Equal("C01", objEntity.COMP_CODE);
			Assert.Equal("RC", objEntity.ODTP_CODE);
			Assert.Equal("USD", objEntity.CCY_CODE);
			Assert.Equal(1m, objEntity.XCHG_RATE);
			Assert.Equal(DateTime.Today, objEntity.TRANS_DATE);
			Assert.Equal("typed", objEntity.CHQ_NO);
			Assert.Equal("Northwind Traders", objEntity.BPN_NAME01);
		}

		[Fact]
		public void AddNewNumbersFromTheCounterAndStoresADraftWithTheUsersSecurity()
		{
			UID02206AM objModel = Model();
			// Both adds run in one context, so the counter is expected to give consecutive numbers
			// 1 and 2 before the single commit.
			UID02206AE objFirst = objModel.AddNew(Filled());
			UID02206AE objSecond = objModel.AddNew(Filled());
			_Trans.Commit();

			Assert.Empty(objFirst.Exceptions);
			Assert.Equal("RC0000000001", objFirst.ARE_NO);
			Assert.Equal("RC0000000002", objSecond.ARE_NO);
			// The draft status, the adding user and the security codes and right are expected to
			// come from the ADMIN live block.
			Assert.Equal("Draft|ADMIN|HQ|AR|50", TestDb.Scalar("SELECT ODTP_STATUS || '|' || ZADD_USER || '|' || ZSECURITY_CODE1 || '|' || ZSECURITY_CODE2 || '|' || ZSECURITY_RIGHT FROM AREHDTM WHERE ARE_NO = 'RC0000000001'"));
			Assert.StartsWith(DateTime.Today.ToString("yyyy-MM-dd"), TestDb.Scalar("SELECT substr(ZADD_DATE, 1, 10) FROM AREHDTM WHERE ARE_NO = 'RC0000000001'"));
		}

		[Fact]
		public void AddNewReportsEveryMissingFieldAtOnce()
		{
			// A blank entity must list all eight missing fields at once, in field order, not stop
			// at the first.
			UID02206AE objEntity = Model().AddNew(new UID02206AE());

			Assert.Equal(new[] { "COMP_CODE:DataMiss", "ODTP_CODE:DataMiss", "CCY_CODE:DataMiss", "XCHG_RATE:DataMiss", "CUS_CODE:DataMiss",
				"CHQ_NO:DataMiss", "TRANS_DATE:DataMiss", "EFFECT_DATE:DataMiss" }, Errors(objEntity));
		}

		[Fact]
		public void AddNewReportsUnknownMasterData()
		{
			UID02206AE objEntity = Filled();
			objEntity.COMP_CODE = "X1";
			objEntity.ODTP_CODE = "X2";
			objEntity.CCY_CODE = "X3";
			objEntity.CUS_CODE = "X4";
			objEntity = Model().AddNew(objEntity);

			// Each of the four master codes is checked and reported on its own field.
			Assert.Equal(new[] { "COMP_CODE:DataNotFd", "ODTP_CODE:DataNotFd", "CCY_CODE:DataNotFd", "CUS_CODE:DataNotFd" }, Errors(objEntity));
		}

		[Fact]
		public void TheViewerMayNotAddUpdateOrDelete()
		{
			TestDb.Receipt("RC0000000001", "Draft", 50, "");
			// The viewer is expected to retrieve but not write; each refusal is named on the
			// screen UID02206A.
			UID02206AM objModel = Model("LB-VIEWER");
			UID02206AE objStored = objModel.Retrieves(Event("FIRST"), new UID02206AE());

			Assert.Equal(new[] { "UID02206A:NotAddnewRight" }, Errors(objModel.AddNew(Filled())));
			Assert.Equal(new[] { "UID02206A:NotUpdateRight" }, Errors(objModel.Update(objStored)));
			// Update added its error to this entity, so it is cleared to keep Delete's list to its
			// own refusal.
			objStored.Exceptions.Clear();
			Assert.Equal(new[] { "UID02206A:NotDeleteRight" }, Errors(objModel.Delete(objStored)));
			_Trans.Commit();
			// One row after the commit shows that neither the add nor the delete was written.
			Assert.Equal("1", TestDb.Scalar("SELECT COUNT(*) FROM AREHDTM"));
		}

		[Fact]
		public void UpdateStoresTheChangeWithItsStamp()
		{
			TestDb.Receipt("RC0000000001", "Draft", 50, "");
			UID02206AM objModel = Model();
			UID02206AE objEntity = objModel.Retrieves(Event("FIRST"), new UID02206AE());
			objEntity.CHQ_NO = "changed";
			objEntity = objModel.Update(objEntity);
			_Trans.Commit();

			Assert.Empty(objEntity.Exceptions);
			Assert.Equal("changed|ADMIN", TestDb.Scalar("SELECT CHQ_NO || '|' || ZCHG_USER FROM AREHDTM"));
			// UZCHG_DATE is text, so only its date prefix is compared with today.
			Assert.StartsWith(DateTime.Today.ToString("yyyy-MM-dd"), objEntity.UZCHG_DATE);
		}

		[Fact]
		public void UpdateFindsNoReceiptAboveTheUsersUpdateRight()
		{
			// Security right 80 is above ADMIN's update right. The update is expected to find no
			// row and leave the seeded cheque number "CHQ-" + receipt no.
			TestDb.Receipt("RC0000000001", "Draft", 80, "");
			UID02206AM objModel = Model();
			UID02206AE objEntity = objModel.Retrieves(Event("FIRST"), new UID02206AE());
			objEntity.CHQ_NO = "changed";

			Assert.Equal(new[] { "ARE_NO:DataNotFd" }, Errors(objModel.Update(objEntity)));
			_Trans.Commit();
			Assert.Equal("CHQ-RC0000000001", TestDb.Scalar("SELECT CHQ_NO FROM AREHDTM"));
		}

		[Fact]
		public void APostedReceiptRefusesUpdateAndDelete()
		{
			TestDb.Receipt("RC0000000001", "Posted", 50, "");
			UID02206AM objModel = Model();
			UID02206AE objEntity = objModel.Retrieves(Event("FIRST"), new UID02206AE());

			// A posted receipt throws a LogisticException instead of adding an entry to
			// Exceptions.
			Assert.Equal("StatusPosted", Assert.Throws<LogisticException>(() => objModel.Update(objEntity)).Logistic);
			Assert.Equal("StatusPosted", Assert.Throws<LogisticException>(() => objModel.Delete(objEntity)).Logistic);
		}

		[Fact]
		public void DeleteRemovesTheHeaderAndItsLines()
		{
			// Receipt 1 has two lines and receipt 2 one. Receipt 3 has right 65, so it is out of
			// reach of the delete.
			TestDb.Receipt("RC0000000001", "Draft", 50, "D 1;C 2");
			TestDb.Receipt("RC0000000002", "Draft", 50, "D 3");
			TestDb.Receipt("RC0000000003", "Draft", 65, "");
			UID02206AM objModel = Model();
			UID02206AE objEntity = new UID02206AE();
			// Delete is given only the key; the entity is not retrieved first.
			objEntity.ARE_NO = "RC0000000001";
			Assert.Empty(objModel.Delete(objEntity).Exceptions);
			// Above ADMIN's delete right 60 on AREHDTM, also after a retrieve of the masters.
			objModel.Retrieves(Event("FIRST"), new UID02206AE());
			Assert.Equal(new[] { "ARE_NO:DataNotFd" }, Errors(objModel.Delete(Key("RC0000000003"))));
			// No receipt RC9 exists, so the delete reports it not found.
			objEntity.ARE_NO = "RC9";
			Assert.Equal(new[] { "ARE_NO:DataNotFd" }, Errors(objModel.Delete(objEntity)));
			_Trans.Commit();

			// Only receipt 1 and its two lines go: the lowest remaining header is RC0000000002 and
			// one line is left.
			Assert.Equal("RC0000000002|1", TestDb.Scalar("SELECT MIN(AREHDTM.ARE_NO) || '|' || (SELECT COUNT(*) FROM AREDTLM) FROM AREHDTM"));
		}

		[Fact]
		public void RetrievesMovesThroughTheReceiptsAndReportsTheEnds()
		{
			UID02206AM objModel = Model();
			// An empty table gives DataBlank rather than a BOF or EOF error.
			Assert.Equal(new[] { "ARE_NO:DataBlank" }, Errors(objModel.Retrieves(Event("FIRST"), new UID02206AE())));
			// The context is closed before seeding so the seeded rows are not mixed with this
			// model's transaction.
			_Trans.Close();
			TestDb.Receipt("RC0000000001", "Draft", 50, "");
			TestDb.Receipt("RC0000000002", "Draft", 50, "");
			TestDb.Receipt("RC0000000003", "Draft", 50, "");
			// Above ADMIN's access right 90 on AREHDTM: never found.
			TestDb.Receipt("RC0000000004", "Draft", 95, "");
			objModel = Model();

			UID02206AE objLast = objModel.Retrieves(Event("LAST"), new UID02206AE());
			// RC0000000004 is out of reach, so LAST stops at 3.
			Assert.Equal("RC0000000003", objLast.ARE_NO);
			Assert.Equal("RC0000000002", objModel.Retrieves(Event("PREV"), objLast).ARE_NO);
			Assert.Equal("RC0000000001", objModel.Retrieves(Event("FIRST"), new UID02206AE()).ARE_NO);
			Assert.Equal("RC0000000003", objModel.Retrieves(Event("NEXT"), Key("RC0000000002")).ARE_NO);
			// Moving past either end reports EOF or BOF on ARE_NO instead of returning a receipt.
			Assert.Equal(new[] { "ARE_NO:DataEOF" }, Errors(objModel.Retrieves(Event("NEXT"), Key("RC0000000003"))));
			Assert.Equal(new[] { "ARE_NO:DataBOF" }, Errors(objModel.Retrieves(Event("PREV"), Key("RC0000000001"))));
			// An empty code and ACTIVETAB both re-read the receipt with the given key.
			Assert.Equal("RC0000000002", objModel.Retrieves(Event(""), Key("RC0000000002")).ARE_NO);
			Assert.Equal("RC0000000002", objModel.Retrieves(Event("ACTIVETAB"), Key("RC0000000002")).ARE_NO);

			_Trans.Close();
			// With ZZOrderByAsc off the order reverses: FIRST gives 3, and NEXT after 2 gives 1.
			TestDb.Execute("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZOrderByAsc'");
			objModel = Model();
			Assert.Equal("RC0000000003", objModel.Retrieves(Event("FIRST"), new UID02206AE()).ARE_NO);
			Assert.Equal("RC0000000001", objModel.Retrieves(Event("NEXT"), Key("RC0000000002")).ARE_NO);
		}

		private static UID02206AE Key(string cARE_NO)
		{
			UID02206AE objEntity = new UID02206AE();
			objEntity.ARE_NO = cARE_NO;
			return objEntity;
		}

		[Fact]
		public void LookupFindsAReceiptByOneColumnOrByAny()
		{
			TestDb.Receipt("RC0000000001", "Draft", 50, "");
			TestDb.Receipt("RC0000000002", "Draft", 50, "");
			TestDb.Execute("UPDATE AREHDTM SET ARE_ODTP_RMKS = 'urgent' WHERE ARE_NO = 'RC0000000002'");
			UID02206AM objModel = Model();
			XEventArgs objArgs = Event("LOOKUP");
			objArgs.Data["LOOKUP_DATA"] = "urgent";
			// A leading ';' lists several columns, so 'urgent' is found in the remarks of receipt
			// 2.
			objArgs.Data["LOOKUP_COLUMN_NAME"] = ";AREHDTM.ARE_NO;AREHDTM.CHQ_NO;AREHDTM.ARE_ODTP_RMKS";
			Assert.Equal("RC0000000002", objModel.Retrieves(objArgs, new UID02206AE()).ARE_NO);

			objArgs.Data["LOOKUP_DATA"] = "CHQ-RC0000000002";
			objArgs.Data["LOOKUP_COLUMN_NAME"] = "AREHDTM.CHQ_NO";
			Assert.Equal("RC0000000002", objModel.Retrieves(objArgs, new UID02206AE()).ARE_NO);
			// Searched only in ARE_ODTP_RMKS, the cheque number finds nothing and the entity stays
			// Unproven.
			objArgs.Data["LOOKUP_COLUMN_NAME"] = "AREHDTM.ARE_ODTP_RMKS";
			Assert.Equal("Unproven", objModel.Retrieves(objArgs, new UID02206AE()).DATA_STATUS_CODE);
		}

		[Fact]
		public void AnUnknownLiveBlockHasNoAccess()
		{
			TestDb.Receipt("RC0000000001", "Draft", 50, "");
			// A live block with no rights is refused access by both Retrieves and Search.
			UID02206AM objModel = Model("LB-NOBODY");

			Assert.Equal(new[] { "UID02206A:NotAccessRight" }, Errors(objModel.Retrieves(Event("FIRST"), new UID02206AE())));
			Assert.Equal(new[] { "UID02206A:NotAccessRight" }, Errors(objModel.Search(Event(""), new UID02206AE())));
		}

		[Fact]
		public void SearchListsTheReceiptsWithKeysThatPickupReadsBack()
		{
			for (int i = 1; i <= 12; i++)
			{
				TestDb.Receipt("RC00000000" + i.ToString("00"), "Draft", 50, "");
			}
			UID02206AM objModel = Model();
			XEventArgs objArgs = Event("");
			// Top 20 is above the 12 receipts, so all rows come back.
			objArgs.Top = 20;
			List<VContexts> objRows = objModel.Search(objArgs, new UID02206AE()).Wxf.Rows;
			Assert.Equal(12, objRows.Count);
			// PK_DATA holds Base64 parts, each decoding to "key=value". Spliter's default
			// separators '|' and '=' read the key back.
			Spliter objSpliter = new Spliter(objRows[0].getValue("PK_DATA"));
			objSpliter.DecodeBase64 = true;
			objSpliter.Split();
			Assert.Equal("RC0000000001", objSpliter["ARE_NO"]);

			objArgs.Top = 1;
			// T1 names a column and V1 the text it must contain. "0000000012" occurs only in
			// receipt 12's cheque number.
			objArgs.Data["T1"] = "AREHDTM.CHQ_NO";
			objArgs.Data["V1"] = "0000000012";
			objRows = objModel.Search(objArgs, new UID02206AE()).Wxf.Rows;
			Assert.Equal(new[] { "RC0000000012" }, objRows.Select(r => r.getValue("ARE_NO")).ToArray());
			objArgs.Data["V1"] = "RC";
			// "RC" matches every receipt, and the test expects two rows back even with Top 1.
			Assert.Equal(2, objModel.Search(objArgs, new UID02206AE()).Wxf.Rows.Count);
		}

		[Fact]
		public void VerifyAndDefaultOnAListKeepTheOrder()
		{
			UID02206AE objFirst = Filled();
			UID02206AE objSecond = Filled();
			objSecond.CUS_CODE = "CUS001";
			UID02206AM objModel = Model();

			// Verify is expected to return the same instances in the order given.
			Assert.Equal(new[] { objFirst, objSecond }, objModel.Verify(new List<UID02206AE> { objFirst, objSecond }));
			// The list is given reversed, and each entity's name must follow its own customer:
			// CUS001 first, then CUS002.
			List<UID02206AE> objDefaulted = objModel.Default(new List<UID02206AE> { objSecond, objFirst });
			Assert.Equal(new[] { "Northwind Traders", "Contoso Ltd" }, objDefaulted.Select(e => e.BPN_NAME01).ToArray());
		}
	}
}
