using System;
using Xunit;

using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.UserPanel;

namespace Ixlelin.Tests
{
	public class ModelTests
	{
		private static XEventArgs Event(string cCode)
		{
			XEventArgs objArgs = new XEventArgs();
			objArgs.UDEF_CODE = cCode;
			return objArgs;
		}

		[Fact]
		public void RetrievesFirstSumsTheLinesAndReadsRateAndName()
		{
			TestDb.Fresh();
			TestDb.Receipt("RC0000000001", "Draft", 50, "D 100;D -20;C 50");
			StreamContext objTrans;
			UID02206AE objEntity = TestDb.Model("LB-ADMIN", out objTrans).Retrieves(Event("FIRST"), new UID02206AE());
			objTrans.Close();

			Assert.Equal("Verified", objEntity.DATA_STATUS_CODE);
			Assert.Equal(120m, objEntity.ARE_DR_AMT);
			Assert.Equal(50m, objEntity.ARE_CR_AMT);
			Assert.Equal(70m, objEntity.DIFF_DET_AMT);
			Assert.Equal(1.08m, objEntity.XCHG_RATE);
			Assert.Equal("Northwind Traders", objEntity.BPN_NAME01);
		}
	}
}
