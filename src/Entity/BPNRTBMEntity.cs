/*
 * Carries a partner's code and name as strings that start empty rather than null, each tied by its
 * attribute to the BPNRTBM column of that name.
 */
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// One row of BPNRTBM (business partner).
	/// </summary>
	public class BPNRTBMEntity : EntityObject
	{
		private string _BPN_CODE = "";
		[AttributeMapping(TableName = "BPNRTBM", ColumnName = "BPN_CODE")]
		public string BPN_CODE
		{
			get { return _BPN_CODE; }
			set { _BPN_CODE = value; }
		}
		private string _BPN_NAME01 = "";
		[AttributeMapping(TableName = "BPNRTBM", ColumnName = "BPN_NAME01")]
		public string BPN_NAME01
		{
			get { return _BPN_NAME01; }
			set { _BPN_NAME01 = value; }
		}
	}
}
