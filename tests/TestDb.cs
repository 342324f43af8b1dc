using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;
using Xunit;

using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.Tests
{
	/// <summary>
	/// A fresh SQLite file from db/ for each test, and the model set up as UID02206AUI.Process does.
	/// </summary>
	internal static class TestDb
	{
		internal static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
		private static readonly FieldInfo ConfigSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
		private static readonly object AppConfig = ConfigSystem.GetValue(null);

		/// <summary>
		/// Outside a host, Mono's System.Web replaces the configuration with one that finds no
		/// Web.config once a request exists; this puts the tests' App.config back.
		/// </summary>
		internal static void KeepAppConfig()
		{
			ConfigSystem.SetValue(null, AppConfig);
		}

		internal static void Fresh()
		{
			AppDomain.CurrentDomain.SetData("DataDirectory", Folder);
			File.Delete(Path.Combine(Folder, "ixlelin-test.db"));
			Execute(File.ReadAllText(Path.Combine(Folder, "db", "schema.sql")) + File.ReadAllText(Path.Combine(Folder, "db", "seed.sql")));
		}

		internal static void Execute(string cSql)
		{
			using (SqliteConnection objConnection = new SqliteConnection("Data Source=" + Path.Combine(Folder, "ixlelin-test.db")))
			{
				objConnection.Open();
				using (SqliteCommand objCommand = new SqliteCommand(cSql, objConnection))
				{
					objCommand.ExecuteNonQuery();
				}
			}
		}

		internal static string Scalar(string cSql)
		{
			using (SqliteConnection objConnection = new SqliteConnection("Data Source=" + Path.Combine(Folder, "ixlelin-test.db")))
			{
				objConnection.Open();
				using (SqliteCommand objCommand = new SqliteCommand(cSql, objConnection))
				{
					return Convert.ToString(objCommand.ExecuteScalar(), System.Globalization.CultureInfo.InvariantCulture);
				}
			}
		}

		/// <summary>
		/// A receipt with the given status and security right; cLines as "D 100;C 50".
		/// </summary>
		internal static void Receipt(string cNo, string cStatus, int nRight, string cLines)
		{
			Execute("INSERT INTO AREHDTM (ARE_NO, COMP_CODE, ODTP_STATUS, ODTP_CODE, CCY_CODE, XCHG_RATE, CUS_CODE, CHQ_NO, TRANS_DATE, EFFECT_DATE, DEPOSIT_BIT, ARE_ODTP_RMKS, ZSECURITY_RIGHT) "
				+ "VALUES ('" + cNo + "', 'C01', '" + cStatus + "', 'RC', 'EUR', 1, 'CUS001', 'CHQ-" + cNo + "', '2026-01-02 00:00:00', '2026-01-03 00:00:00', 0, 'note " + cNo + "', " + nRight + ")");
			int nLine = 0;
			foreach (string cLine in cLines.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] cParts = cLine.Split(' ');
				Execute("INSERT INTO AREDTLM VALUES ('" + cNo + "', " + (++nLine) + ", '" + cParts[0] + "', " + cParts[1] + ")");
			}
		}

		/// <summary>
		/// The model of a live block, with Trans, ZZLiveBlock and ZZLOGON_ID set and Initialize
		/// called, as the page handler does it.
		/// </summary>
		internal static UID02206AM Model(string cLiveBlock, out StreamContext objTrans)
		{
			XLiveManagement objLive = XLiveManagement.getInstance();
			objLive.DbName = ZZGeneral.DbName();
			objTrans = new StreamContext(ZZGeneral.DbName());
			objTrans.Writeable = true;
			UID02206AM objModel = new UID02206AM();
			objModel.Trans = objTrans;
			objModel.ZZLiveBlock = cLiveBlock;
			objModel.ZZLOGON_ID = objLive[cLiveBlock].getValue("LOGON_ID");
			objModel.Initialize();
			return objModel;
		}
	}
}
