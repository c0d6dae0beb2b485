/*
 * Carries one record of ids, text, a time and two amounts between callers as a serializable bag of
 * fields. Each property only reads or writes its own private field, with no validation and no
 * derived values. Any agreement between Type, Debit and Lender must therefore be kept by the code
 * that fills the object.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// PayRecvOther:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class PayRecvOther
	{
		public PayRecvOther()
		{}
		#region Model
		private int _payrecvid;
		private string _payrecvno;
		private string _payrecvname;
		private string _type;
		private DateTime _payrecvtime;
		/// <summary>
		/// Debit and Lender are nullable and have no initializer, so a new instance holds null in
		/// both rather than 0. A caller summing them must handle null first.
		/// </summary>
		private decimal? _debit;
		private decimal? _lender;
		private int _paymethodid;
		/// <summary>
		/// CreateUserID and CreateTime are not nullable. Left unset they read 0 and
		/// DateTime.MinValue, which look the same as values that were really assigned.
		/// </summary>
		private int _createuserid;
		private DateTime _createtime;
		private int _warehouseid;
		/// <summary>
		/// EmployeeID is the only nullable id in this class, so a record can carry no employee.
		/// PayMethodID and WarehouseID read 0 when never set.
		/// </summary>
		private int? _employeeid;
		private string _remarks;
		public int PayRecvID
		{
			set{ _payrecvid=value;}
			get{return _payrecvid;}
		}
		public string PayRecvNO
		{
			set{ _payrecvno=value;}
			get{return _payrecvno;}
		}
		public string PayRecvName
		{
			set{ _payrecvname=value;}
			get{return _payrecvname;}
		}
		public string Type
		{
			set{ _type=value;}
			get{return _type;}
		}
		public DateTime PayRecvTime
		{
			set{ _payrecvtime=value;}
			get{return _payrecvtime;}
		}
		public decimal? Debit
		{
			set{ _debit=value;}
			get{return _debit;}
		}
		public decimal? Lender
		{
			set{ _lender=value;}
			get{return _lender;}
		}
		public int PayMethodID
		{
			set{ _paymethodid=value;}
			get{return _paymethodid;}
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
