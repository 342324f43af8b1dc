/*
 * Holds one detail line in memory as fields that never start null: strings start empty and numbers
 * at zero. Each property's AttributeMapping attribute ties it to the AREDTLM column of the same
 * name.
 */
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// One row of AREDTLM (receipt detail line, keyed by ARE_NO and LINE_NO).
	/// </summary>
	public class AREDTLMEntity : EntityObject
	{
		private string _ARE_NO = "";
		[AttributeMapping(TableName = "AREDTLM", ColumnName = "ARE_NO")]
		public string ARE_NO
		{
			get { return _ARE_NO; }
			set { _ARE_NO = value; }
		}
		private int _LINE_NO = 0;
		[AttributeMapping(TableName = "AREDTLM", ColumnName = "LINE_NO")]
		public int LINE_NO
		{
			get { return _LINE_NO; }
			set { _LINE_NO = value; }
		}
		private string _SIGN_CODE = "";
		[AttributeMapping(TableName = "AREDTLM", ColumnName = "SIGN_CODE")]
		public string SIGN_CODE
		{
			get { return _SIGN_CODE; }
			set { _SIGN_CODE = value; }
		}
		/// <summary>
		/// A decimal keeps base-10 amounts exact. A value of 0 is what
		/// ZZDefault.getDefault(decimal) treats as unset.
		/// </summary>
		private decimal _ARE_DET_AMT = 0;
		[AttributeMapping(TableName = "AREDTLM", ColumnName = "ARE_DET_AMT")]
		public decimal ARE_DET_AMT
		{
			get { return _ARE_DET_AMT; }
			set { _ARE_DET_AMT = value; }
		}
	}
}
