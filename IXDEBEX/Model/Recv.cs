/*
 * Holds one receipt record as a serializable set of fields behind plain get/set properties. Unlike
 * most of its fields, the five amount fields start at 0 rather than null, so a fresh instance
 * reads as zero amounts until filled. No property is computed from another, so SellAmount,
 * RecvAmount, LeftAmount, ThisAmount and Discount stay consistent only if the caller keeps them
 * so.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// 收款
	/// </summary>
	[Serializable]
	public class Recv
	{
		public Recv()
		{}
		#region Model
		private int _recvid;
		private string _recvno;
		private int _customerid;
		private int _sellid;
		/// <summary>
		/// RecvTime is a non-nullable DateTime and reads DateTime.MinValue until assigned.
		/// </summary>
		private DateTime _recvtime;
		private int _paymethodid;
		/// <summary>
		/// Initialized to 0 so arithmetic on a new object does not meet null. The type is still
		/// decimal?, so a setter can later store null, e.g. SellAmount = null makes the getter
		/// return null again.
		/// </summary>
		private decimal? _sellamount=(decimal)0;
		private decimal? _recvamount=(decimal)0;
		private decimal? _leftamount=(decimal)0;
		private decimal? _thisamount=(decimal)0;
		private decimal? _discount=(decimal)0;
		private int _createuserid;
		private DateTime _createtime;
		/// <summary>
		/// EmployeeID may be null. CustomerID and SellID are plain ints and read 0 when never set,
		/// which callers cannot tell apart from an id of 0.
		/// </summary>
		private int? _employeeid;
		private string _remarks;
		public int RecvID
		{
			set{ _recvid=value;}
			get{return _recvid;}
		}
		public string RecvNO
		{
			set{ _recvno=value;}
			get{return _recvno;}
		}
		public int CustomerID
		{
			set{ _customerid=value;}
			get{return _customerid;}
		}
		public int SellID
		{
			set{ _sellid=value;}
			get{return _sellid;}
		}
		public DateTime RecvTime
		{
			set{ _recvtime=value;}
			get{return _recvtime;}
		}
		public int PayMethodID
		{
			set{ _paymethodid=value;}
			get{return _paymethodid;}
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
		public decimal? ThisAmount
		{
			set{ _thisamount=value;}
			get{return _thisamount;}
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
