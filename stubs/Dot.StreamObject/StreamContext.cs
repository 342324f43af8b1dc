// Stand-in for the outside data-access library Dot.StreamObject: only the members the project
// calls, written from its callers, doing the work on SQLite through Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
	/// <summary>
	/// The database named DbName in the configuration's connection strings. A writeable context
	/// holds one connection and transaction until Close; any other opens a connection for each
	/// operation. Parameters are bound to every command whose text names them.
	/// </summary>
	public class StreamContext
	{
		private string _ConnectionString;
		private bool _Writeable = false;
		private SqliteConnection _Connection;
		private SqliteTransaction _Transaction;
		private Dictionary<string, object> _Parameters = new Dictionary<string, object>();

		public StreamContext(string DbName)
		{
			ConnectionStringSettings objSettings = ConfigurationManager.ConnectionStrings[DbName];
			if (objSettings == null)
			{
				throw new ConfigurationErrorsException("No connection string named '" + DbName + "'.");
			}
			_ConnectionString = objSettings.ConnectionString;
		}

		public Dictionary<string, object> Parameters
		{
			get { return _Parameters; }
		}

		public bool Writeable
		{
			get { return _Writeable; }
			set
			{
				_Writeable = value;
				if (value && _Connection == null)
				{
					_Connection = Open();
					_Transaction = _Connection.BeginTransaction();
				}
			}
		}

		public void Commit()
		{
			if (_Transaction != null)
			{
				_Transaction.Commit();
				_Transaction = _Connection.BeginTransaction();
			}
		}

		public void RollBack()
		{
			if (_Transaction != null)
			{
				_Transaction.Rollback();
				_Transaction = _Connection.BeginTransaction();
			}
		}

		/// <summary>
		/// Rolls back what was not committed and closes the connection, also one whose transaction
		/// could not begin.
		/// </summary>
		public void Close()
		{
			if (_Connection != null)
			{
				if (_Transaction != null)
				{
					_Transaction.Rollback();
				}
				_Connection.Close();
				_Connection = null;
				_Transaction = null;
			}
		}

		#region Entities
		public List<EntityObject> RetrieveEntitys(CriteriaRetrieve objCriteria)
		{
			List<object> objValues = new List<object>();
			string cWhere = objCriteria.Condition.ToSql(objValues);
			string cSql = "SELECT * FROM " + Condition.Quote(TableOf(objCriteria.EntityType))
				+ (cWhere == "" ? "" : " WHERE " + cWhere)
				+ (objCriteria._OrderBy.Count == 0 ? "" : " ORDER BY " + string.Join(", ", objCriteria._OrderBy))
				+ (objCriteria.Top > 0 ? " LIMIT " + objCriteria.Top : "");
			string[] cNames;
			List<EntityObject> objEntitys = new List<EntityObject>();
			foreach (object[] objRow in Read(cSql, objValues, null, out cNames))
			{
				EntityObject objEntity = (EntityObject)Activator.CreateInstance(objCriteria.EntityType);
				Fill(objEntity, cNames, objRow);
				objEntitys.Add(objEntity);
			}
			return objEntitys;
		}

		public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject
		{
			return RetrieveEntitys(objCriteria).ConvertAll(objEntity => (T)objEntity);
		}

		/// <summary>
		/// The first entity the criteria find, or null.
		/// </summary>
		public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
		{
			List<EntityObject> objEntitys = RetrieveEntitys(objCriteria);
			return objEntitys.Count == 0 ? null : objEntitys[0];
		}

		/// <summary>
		/// Fills the entity from the row with its key and sets Verified; without a row the entity
		/// stays as it is, with Verified false.
		/// </summary>
		public void RetrieveEntity(EntityObject objEntity)
		{
			List<object> objValues = new List<object>();
			string cSql = "SELECT * FROM " + Condition.Quote(TableOf(objEntity.GetType())) + " WHERE " + KeyWhere(objEntity, objValues);
			string[] cNames;
			List<object[]> objRows = Read(cSql, objValues, 1, out cNames);
			objEntity.Verified = objRows.Count > 0;
			if (objRows.Count > 0)
			{
				Fill(objEntity, cNames, objRows[0]);
			}
		}

		/// <summary>
		/// Updates a Verified entity by its key, inserts any other; the entity is Verified after.
		/// </summary>
		public void SaveChanges(EntityObject objEntity)
		{
			string cTable = Condition.Quote(TableOf(objEntity.GetType()));
			List<string> objColumns = new List<string>();
			List<object> objValues = new List<object>();
			foreach (KeyValuePair<string, PropertyInfo> objColumn in Columns(objEntity.GetType()))
			{
				objColumns.Add(Condition.Quote(objColumn.Key));
				objValues.Add(objColumn.Value.GetValue(objEntity, null));
			}
			string cSql;
			if (objEntity.Verified)
			{
				cSql = "UPDATE " + cTable + " SET " + string.Join(" = ?, ", objColumns) + " = ? WHERE " + KeyWhere(objEntity, objValues);
			}
			else
			{
				cSql = "INSERT INTO " + cTable + " (" + string.Join(", ", objColumns) + ") VALUES (" + string.Join(", ", objColumns.ConvertAll(c => "?")) + ")";
			}
			Execute(cSql, objValues);
			objEntity.Verified = true;
		}

		public void DeleteEntity(EntityObject objEntity)
		{
			List<object> objValues = new List<object>();
			Execute("DELETE FROM " + Condition.Quote(TableOf(objEntity.GetType())) + " WHERE " + KeyWhere(objEntity, objValues), objValues);
		}
		#endregion

		#region Mapping
		/// <summary>
		/// The mapped columns of an entity type by name, of its first mapping's table.
		/// </summary>
		private static Dictionary<string, PropertyInfo> Columns(Type objType)
		{
			Dictionary<string, PropertyInfo> objColumns = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
			string cTable = null;
			foreach (PropertyInfo objProperty in objType.GetProperties())
			{
				AttributeMapping objMapping = (AttributeMapping)Attribute.GetCustomAttribute(objProperty, typeof(AttributeMapping));
				if (objMapping != null && (cTable == null || cTable == objMapping.TableName))
				{
					cTable = objMapping.TableName;
					objColumns[objMapping.ColumnName] = objProperty;
				}
			}
			return objColumns;
		}

		private static string TableOf(Type objType)
		{
			foreach (PropertyInfo objProperty in objType.GetProperties())
			{
				AttributeMapping objMapping = (AttributeMapping)Attribute.GetCustomAttribute(objProperty, typeof(AttributeMapping));
				if (objMapping != null)
				{
					return objMapping.TableName;
				}
			}
			throw new ArgumentException(objType.Name + " maps no table.");
		}

		/// <summary>
		/// "key1 = ? AND key2 = ?" over the table's primary key, with the entity's key values.
		/// </summary>
		private string KeyWhere(EntityObject objEntity, List<object> objValues)
		{
			Dictionary<string, PropertyInfo> objColumns = Columns(objEntity.GetType());
			List<string> objTerms = new List<string>();
			string cSql = "SELECT name FROM pragma_table_info(?) WHERE pk > 0 ORDER BY pk";
			string[] cNames;
			foreach (object[] objRow in Read(cSql, new List<object> { TableOf(objEntity.GetType()) }, null, out cNames))
			{
				string cKey = (string)objRow[0];
				objTerms.Add(Condition.Quote(cKey) + " = ?");
				objValues.Add(objColumns[cKey].GetValue(objEntity, null));
			}
			return string.Join(" AND ", objTerms);
		}

		private static void Fill(EntityObject objEntity, string[] cNames, object[] objRow)
		{
			Dictionary<string, PropertyInfo> objColumns = Columns(objEntity.GetType());
			for (int i = 0; i < cNames.Length; i++)
			{
				PropertyInfo objProperty;
				if (objColumns.TryGetValue(cNames[i], out objProperty))
				{
					objProperty.SetValue(objEntity, FromDb(objRow[i], objProperty.PropertyType), null);
				}
			}
			objEntity.Verified = true;
		}

		/// <summary>
		/// A stored value as the property's type: NULL gives "", 0, false or DateTime.MinValue.
		/// </summary>
		private static object FromDb(object objValue, Type objType)
		{
			string cText = objValue == null || objValue is DBNull ? "" : Convert.ToString(objValue, CultureInfo.InvariantCulture);
			if (objType == typeof(string))
			{
				return cText;
			}
			if (objType == typeof(DateTime))
			{
				return cText == "" ? DateTime.MinValue : DateTime.Parse(cText, CultureInfo.InvariantCulture);
			}
			if (objType == typeof(bool))
			{
				return cText == "1" || cText.Equals("true", StringComparison.OrdinalIgnoreCase);
			}
			return Convert.ChangeType(cText == "" ? "0" : cText, objType, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A value as it is stored: dates as yyyy-MM-dd HH:mm:ss (MinValue as NULL), decimals as
		/// invariant text, booleans as 1 or 0.
		/// </summary>
		private static object ToDb(object objValue)
		{
			if (objValue is DateTime)
			{
				DateTime dValue = (DateTime)objValue;
				return dValue == DateTime.MinValue ? null : dValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			}
			if (objValue is decimal)
			{
				return ((decimal)objValue).ToString(CultureInfo.InvariantCulture);
			}
			if (objValue is bool)
			{
				return (bool)objValue ? 1 : 0;
			}
			return objValue;
		}
		#endregion

		#region Commands
		private SqliteConnection Open()
		{
			SqliteConnection objConnection = new SqliteConnection(_ConnectionString);
			objConnection.Open();
			return objConnection;
		}

		/// <summary>
		/// Runs objWork on this context's connection, or on a connection of its own.
		/// </summary>
		private T Run<T>(string cSql, List<object> objValues, Func<SqliteCommand, T> objWork)
		{
			SqliteConnection objConnection = _Connection ?? Open();
			try
			{
				using (SqliteCommand objCommand = objConnection.CreateCommand())
				{
					objCommand.CommandText = cSql;
					objCommand.Transaction = _Transaction;
					foreach (object objValue in objValues)
					{
						objCommand.Parameters.Add(new SqliteParameter { Value = ToDb(objValue) ?? DBNull.Value });
					}
					foreach (KeyValuePair<string, object> objParameter in _Parameters)
					{
						if (Regex.IsMatch(cSql, Regex.Escape(objParameter.Key) + "\\b"))
						{
							objCommand.Parameters.Add(new SqliteParameter(objParameter.Key, ToDb(objParameter.Value) ?? DBNull.Value));
						}
					}
					return objWork(objCommand);
				}
			}
			finally
			{
				if (objConnection != _Connection)
				{
					objConnection.Close();
				}
			}
		}

		private void Execute(string cSql, List<object> objValues)
		{
			Run(cSql, objValues, objCommand => objCommand.ExecuteNonQuery());
		}

		/// <summary>
		/// The rows of a query, at most nTop when it is given; cNames gets the column names.
		/// </summary>
		internal List<object[]> Read(string cSql, List<object> objValues, int? nTop, out string[] cNames)
		{
			string[] cFields = null;
			List<object[]> objRows = Run(cSql, objValues, objCommand =>
			{
				List<object[]> objRead = new List<object[]>();
				using (IDataReader objReader = objCommand.ExecuteReader())
				{
					cFields = new string[objReader.FieldCount];
					for (int i = 0; i < cFields.Length; i++)
					{
						cFields[i] = objReader.GetName(i);
					}
					while ((nTop == null || objRead.Count < nTop) && objReader.Read())
					{
						object[] objRow = new object[cFields.Length];
						objReader.GetValues(objRow);
						objRead.Add(objRow);
					}
				}
				return objRead;
			});
			cNames = cFields;
			return objRows;
		}
		#endregion
	}
}
