/*
 * Holds one header record for a transaction as a serializable set of fields with plain get/set
 * properties and no derived values. Amount and TotalCount are stored as given and are not summed
 * from TransOtherDetail rows here, so callers must keep them in step with any detail lines they
 * save.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// TransOther:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class TransOther
	{
		public TransOther()
		{}
		#region Model
		private int _transid;
		private string _transno;
		/// <summary>
		/// TransTypeID, CreateUserID and WarehouseID are non-nullable ints that read 0 when unset.
		/// EmployeeID below is nullable and reads null.
		/// </summary>
		private int _transtypeid;
		private DateTime _transtime;
		/// <summary>
		/// Amount and TotalCount have no initializer, so a new instance holds null in both, unlike
		/// the zeroed amounts in Sell and Recv.
		/// </summary>
		private decimal? _amount;
		private decimal? _totalcount;
		private int _createuserid;
		private DateTime _createtime;
		private int _warehouseid;
		private int? _employeeid;
		private string _remarks;
		public int TransID
		{
			set{ _transid=value;}
			get{return _transid;}
		}
		public string TransNO
		{
			set{ _transno=value;}
			get{return _transno;}
		}
		public int TransTypeID
		{
			set{ _transtypeid=value;}
			get{return _transtypeid;}
		}
		public DateTime TransTime
		{
			set{ _transtime=value;}
			get{return _transtime;}
		}
		public decimal? Amount
		{
			set{ _amount=value;}
			get{return _amount;}
		}
		public decimal? TotalCount
		{
			set{ _totalcount=value;}
			get{return _totalcount;}
		}
		public int CreateUserID
		{
			set{ _createuserid=value;}
			get{return _createuserid;}
		}
		public DateTime CreateTime
		{
			set{ _createtime=value;}
			get{return _createtime;}
		}
		public int WarehouseID
		{
			set{ _warehouseid=value;}
			get{return _warehouseid;}
		}
		public int? EmployeeID
		{
			set{ _employeeid=value;}
			get{return _employeeid;}
		}
		public string Remarks
		{
			set{ _remarks=value;}
			get{return _remarks;}
		}
		#endregion Model
	}
}
