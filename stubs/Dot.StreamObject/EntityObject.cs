// Stand-in for the outside data-access library Dot.StreamObject: only the members the project
// calls, written from its callers, doing the work on SQLite through Mono.Data.Sqlite.
using System;

namespace Dot.StreamObject
{
	/// <summary>
	/// Base of every entity. Verified is true on an entity read from (or saved to) the database.
	/// </summary>
	public class EntityObject
	{
		private bool _Verified = false;
		public bool Verified
		{
			get { return _Verified; }
			set { _Verified = value; }
		}
	}

	/// <summary>
	/// Maps a property to a column. Name is the column's name in a query result.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class AttributeMapping : Attribute
	{
		private string _TableName = "";
		private string _ColumnName = "";
		private string _Name = "";
		public string TableName
		{
			get { return _TableName; }
			set { _TableName = value; }
		}
		public string ColumnName
		{
			get { return _ColumnName; }
			set { _ColumnName = value; }
		}
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
	}
}
