/*
 * Holds one sales header record as a serializable set of fields with plain get/set properties. The
 * four amount fields start at 0 while other optional values start null, so a new Sell reads
 * SellAmount, RecvAmount, LeftAmount and Discount as 0. Nothing here recalculates those amounts
 * from SellDetail rows or from each other, so callers must update them together.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// Sell:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class Sell
	{
		public Sell()
		{}
		#region Model
		private int _sellid;
		private string _sellno;
		private int _transtypeid;
		private DateTime _selltime;
		private int _customerid;
		/// <summary>
		/// Zero initializers keep sums over an unfilled object from producing null. Assigning null
		/// through a setter is still allowed because the type stays decimal?.
		/// </summary>
		private decimal? _sellamount=(decimal)0;
		private decimal? _recvamount=(decimal)0;
		private decimal? _leftamount=(decimal)0;
		private decimal? _discount=(decimal)0;
		private int _createuserid;
		private DateTime _createtime;
		/// <summary>
		/// WarehouseID, CustomerID and TransTypeID are non-nullable ints and read 0 if never set.
		/// EmployeeID below is the only nullable id.
		/// </summary>
		private int _warehouseid;
		private int? _employeeid;
		/// <summary>
		/// State is free text with no initializer, so it is null on a new object, and no set of
		/// allowed values is enforced here.
		/// </summary>
		private string _state;
		private string _remarks;
		public int SellID
		{
			set{ _sellid=value;}
			get{return _sellid;}
		}
		public string SellNO
		{
			set{ _sellno=value;}
			get{return _sellno;}
		}
		public int TransTypeID
		{
			set{ _transtypeid=value;}
			get{return _transtypeid;}
		}
		public DateTime SellTime
		{
			set{ _selltime=value;}
			get{return _selltime;}
		}
		public int CustomerID
		{
			set{ _customerid=value;}
			get{return _customerid;}
		}
		public decimal? SellAmount
		{
			set{ _sellamount=value;}
			get{return _sellamount;}
		}
		public decimal? RecvAmount
		{
			set{ _recvamount=value;}
			get{return _recvamount;}
		}
		public decimal? LeftAmount
		{
			set{ _leftamount=value;}
			get{return _leftamount;}
		}
		public decimal? Discount
		{
			set{ _discount=value;}
			get{return _discount;}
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
		public string State
		{
			set{ _state=value;}
			get{return _state;}
		}
		public string Remarks
		{
			set{ _remarks=value;}
			get{return _remarks;}
		}
		#endregion Model
	}
}
