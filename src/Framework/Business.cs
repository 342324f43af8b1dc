using System;
using System.Collections.Generic;

using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
	/// <summary>
	/// Base of the business logic of a screen: the session resources it works with.
	/// </summary>
	public class BLogic
	{
		private string _ZZLiveBlock = "";
		private StreamContext _Trans;
		private string _ZZLOGON_ID = "";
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
		public string ZZLOGON_ID
		{
			get { return _ZZLOGON_ID; }
			set { _ZZLOGON_ID = value; }
		}
	}

	/// <summary>
	/// What a screen event asks of the business logic: the defined code (FIRST, LOOKUP…), the
	/// action, the view status, the sender, how many rows (Top) and further data by key.
	/// </summary>
	public class XEventArgs
	{
		private string _UDEF_CODE = "";
		private string _Events = "";
		private string _STATUS_CODE = "";
		private string _Sender = "";
		private int _Top = 1;
		private VContexts _Data = new VContexts();
		public string UDEF_CODE
		{
			get { return _UDEF_CODE; }
			set { _UDEF_CODE = value; }
		}
		public string Events
		{
			get { return _Events; }
			set { _Events = value; }
		}
		public string STATUS_CODE
		{
			get { return _STATUS_CODE; }
			set { _STATUS_CODE = value; }
		}
		public string Sender
		{
			get { return _Sender; }
			set { _Sender = value; }
		}
		public int Top
		{
			get { return _Top; }
			set { _Top = value; }
		}
		public VContexts Data
		{
			get { return _Data; }
		}
	}

	/// <summary>
	/// A business error: the field or screen it is about (Name), the message id (Logistic) and
	/// the value concerned (Refx).
	/// </summary>
	public class LogisticException : Exception
	{
		private string _Name;
		private string _Logistic;
		private string _Refx;

		public LogisticException(string cName, string cLogistic, string cRefx) : base(cName + " " + cLogistic + " " + cRefx)
		{
			_Name = cName;
			_Logistic = cLogistic;
			_Refx = cRefx;
		}
		public string Name
		{
			get { return _Name; }
		}
		public string Logistic
		{
			get { return _Logistic; }
		}
		public string Refx
		{
			get { return _Refx; }
		}
	}

	/// <summary>
	/// A grid: columns declared between XDeclareStart and XDeclareFinal, then rows added by
	/// AddNew, filled by name and PK_DATA, and kept by Update.
	/// </summary>
	public class Wxf
	{
		private List<AttributeMapping> _Columns = new List<AttributeMapping>();
		private List<VContexts> _Rows = new List<VContexts>();
		private VContexts _Row;
		private XConvert _Convert = new XConvert();

		public List<AttributeMapping> Columns
		{
			get { return _Columns; }
		}
		/// <summary>
		/// The kept rows: each value by column Name, and the row's key under PK_DATA.
		/// </summary>
		public List<VContexts> Rows
		{
			get { return _Rows; }
		}

		public void XDeclareStart()
		{
			_Columns.Clear();
			_Rows.Clear();
		}
		public void XDeclare(AttributeMapping objMapping)
		{
			_Columns.Add(objMapping);
		}
		public void XDeclareFinal()
		{
		}

		public void AddNew()
		{
			_Row = new VContexts();
		}
		public object this[string cName]
		{
			get { return _Row[cName]; }
			set { _Row[cName] = _Convert.ToString(value); }
		}
		public string PK_DATA
		{
			get { return _Row["PK_DATA"]; }
			set { _Row["PK_DATA"] = value; }
		}
		public void Update()
		{
			_Rows.Add(_Row);
		}
	}
}
