using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Text;
using System.Web;

using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
	/// <summary>
	/// Emptiness as the screens see it: null or "" text, a zero amount, an unset date.
	/// </summary>
	public static class Util
	{
		public static bool IsNullOrEmpty(string cValue)
		{
			return string.IsNullOrEmpty(cValue);
		}
		public static bool IsNullOrEmpty(decimal nValue)
		{
			return nValue == 0;
		}
		public static bool IsNullOrEmpty(DateTime dValue)
		{
			return dValue == DateTime.MinValue;
		}
	}

	/// <summary>
	/// Shared codes; StatusCode is the data status of an entity.
	/// </summary>
	public class ZZEnum
	{
		public enum StatusCode
		{
			Verified,
			Unproven
		}
	}

	/// <summary>
	/// Conversions between the texts of a form and entity values. Empty text gives 0, MinValue or
	/// false; a MinValue date gives "".
	/// </summary>
	public class XConvert
	{
		private string _ZZLiveBlock = "";
		private StreamContext _Trans;
		public string ZZLiveBlock
		{
			get { return _ZZLiveBlock; }
			set { _ZZLiveBlock = value; }
		}
		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}

		public string ToString(object objValue)
		{
			if (objValue is DateTime)
			{
				return ToDateTimeString((DateTime)objValue);
			}
			return objValue == null || objValue is DBNull ? "" : Convert.ToString(objValue, CultureInfo.InvariantCulture);
		}

		public decimal ToDecimal(string cValue)
		{
			return string.IsNullOrWhiteSpace(cValue) ? 0 : decimal.Parse(cValue, NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		public DateTime ToDateTime(string cValue)
		{
			return string.IsNullOrWhiteSpace(cValue) ? DateTime.MinValue : DateTime.Parse(cValue, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A posted check box sends "on"; a shown value is "True".
		/// </summary>
		public bool ToBoolean(string cValue)
		{
			cValue = (cValue ?? "").Trim().ToUpperInvariant();
			return cValue == "ON" || cValue == "TRUE" || cValue == "1" || cValue == "YES";
		}

		public string ToDateTimeString(DateTime dValue)
		{
			if (dValue == DateTime.MinValue)
			{
				return "";
			}
			return dValue.ToString(dValue.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// Splits "key=value" parts separated by Separator; with DecodeBase64 each part is first
	/// decoded from Base64. this[key] is "" for a missing key.
	/// </summary>
	public class Spliter
	{
		private string _Text;
		private char _Separator = '|';
		private char _Separatorb = '=';
		private bool _DecodeBase64 = false;
		private VContexts _Values = new VContexts();

		public Spliter(string cText)
		{
			_Text = cText ?? "";
		}
		public char Separator
		{
			get { return _Separator; }
			set { _Separator = value; }
		}
		public char Separatorb
		{
			get { return _Separatorb; }
			set { _Separatorb = value; }
		}
		public bool DecodeBase64
		{
			get { return _DecodeBase64; }
			set { _DecodeBase64 = value; }
		}

		public void Split()
		{
			foreach (string cPart in _Text.Split(new char[] { _Separator }, StringSplitOptions.RemoveEmptyEntries))
			{
				string cPair = _DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(cPart)) : cPart;
				int nAt = cPair.IndexOf(_Separatorb);
				if (nAt > 0)
				{
					_Values[cPair.Substring(0, nAt)] = cPair.Substring(nAt + 1);
				}
			}
		}

		public string this[string cKey]
		{
			get { return _Values[cKey]; }
		}
	}

	/// <summary>
	/// Configuration, request and encoding helpers.
	/// </summary>
	public static class ZZGeneral
	{
		/// <summary>
		/// The appSettings DbName: the name of the connection string of the database.
		/// </summary>
		public static string DbName()
		{
			return ConfigurationManager.AppSettings["DbName"] ?? "";
		}

		/// <summary>
		/// The current request's value of cName, posted form first; "" without one.
		/// </summary>
		public static string XRequest(string cName)
		{
			return HttpContext.Current == null ? "" : XRequest(HttpContext.Current, cName);
		}

		internal static string XRequest(HttpContext objContext, string cName)
		{
			return objContext.Request.Form[cName] ?? objContext.Request.QueryString[cName] ?? "";
		}

		public static string Base64Encoder(string cText)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText ?? ""));
		}
	}

	/// <summary>
	/// Trace lines on standard error: Debug only while IXLELIN_DEBUG_LOG is on, Error always.
	/// </summary>
	public static class ZZTrace
	{
		public static bool IXLELIN_DEBUG_LOG = false;

		public static void Debug(string cFile, string cMessage)
		{
			if (IXLELIN_DEBUG_LOG)
			{
				Console.Error.WriteLine("DEBUG " + cFile + ": " + cMessage);
			}
		}

		public static void Error(string cFile, object objError)
		{
			Console.Error.WriteLine("ERROR " + cFile + ": " + objError);
		}
	}

	/// <summary>
	/// Text values by key; a missing key reads as "".
	/// </summary>
	public class VContexts
	{
		private Dictionary<string, string> _Values = new Dictionary<string, string>();

		public string this[string cKey]
		{
			get { return getValue(cKey); }
			set { _Values[cKey] = value ?? ""; }
		}
		public int Count
		{
			get { return _Values.Count; }
		}

		public string getValue(string cKey)
		{
			string cValue;
			return _Values.TryGetValue(cKey, out cValue) ? cValue : "";
		}

		public int getInteger(string cKey)
		{
			int nValue;
			return int.TryParse(getValue(cKey), NumberStyles.Integer, CultureInfo.InvariantCulture, out nValue) ? nValue : 0;
		}

		/// <summary>
		/// YES, TRUE or 1 (in any case) read as true.
		/// </summary>
		public bool getBoolean(string cKey)
		{
			string cValue = getValue(cKey).ToUpperInvariant();
			return cValue == "YES" || cValue == "TRUE" || cValue == "1";
		}
	}
}
