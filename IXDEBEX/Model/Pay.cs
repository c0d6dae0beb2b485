/*
 * Holds one settlement record as serializable properties over private fields, with no validation.
 * BuyID, SupplierID and PayMethodID link it to a purchase, a supplier and a payment method. It
 * carries the purchase amount, the amount already settled, the remaining amount, the amount
 * settled this time and a discount side by side, but it computes none of them from the others.
 */
using System;


namespace IXDEBEX.Model
{
		
 
	[Serializable]
	public class Pay
	{
		#region private variables

		private int _payid;
		private string _payno;
		private int _supplierid;
		/// <summary>
		/// An unset BuyID reads as 0, and that cannot be told apart from an explicit 0.
		/// </summary>
		private int _buyid;
		private DateTime _paytime;
		private int _paymethodid;
		/// <summary>
		/// These five nullable amounts start at 0, so a new instance reads 0 rather than null. No
		/// setter adjusts any other amount, so a caller settling a purchase has to set ThisAmount,
		/// Discount, PayAmount and LeftAmount consistently itself.
		/// </summary>
		private decimal? _buyamount= 0;
		private decimal? _payamount= 0;
		private decimal? _leftamount= 0;
		private decimal? _thisamount= 0;
		private decimal? _discount= 0;
		private int _createuserid;
		private DateTime _createtime;
		/// <summary>
		/// EmployeeID is the only nullable ID here. PayTime and CreateTime are non-nullable and
		/// read as DateTime.MinValue until they are set.
		/// </summary>
		private int? _employeeid;
		private string _remarks;
		#endregion

		#region Public Properties
		
		 
		/// <summary>
		/// PayID
		/// </summary>		
		public int PayID { get { return _payid; } set { _payid = value;} }
		
		 
		/// <summary>
		/// 结算单号
		/// </summary>		
		public string PayNO { get { return _payno; } set { _payno = value;} }
		
		 
		/// <summary>
		/// 供应商
		/// </summary>		
		public int SupplierID { get { return _supplierid; } set { _supplierid = value;} }
		
		 
		/// <summary>
		/// 采购单ID
		/// </summary>		
		public int BuyID { get { return _buyid; } set { _buyid = value;} }
		
		 
		/// <summary>
		/// 结算时间
		/// </summary>		
		public DateTime PayTime { get { return _paytime; } set { _paytime = value;} }
		
		 
		/// <summary>
		/// 付款方式
		/// </summary>		
		public int PayMethodID { get { return _paymethodid; } set { _paymethodid = value;} }
		
		 
		/// <summary>
		/// 单据原金额
		/// </summary>		
		public decimal? BuyAmount { get { return _buyamount; } set { _buyamount = value;} }
		
		 
		/// <summary>
		/// 已结算金额
		/// </summary>		
		public decimal? PayAmount { get { return _payamount; } set { _payamount = value;} }
		
		 
		/// <summary>
		/// 剩余金额
		/// </summary>		
		public decimal? LeftAmount { get { return _leftamount; } set { _leftamount = value;} }
		
		 
		/// <summary>
		/// 本次结算金额
		/// </summary>		
		public decimal? ThisAmount { get { return _thisamount; } set { _thisamount = value;} }
		
		 
		/// <summary>
		/// 优惠金额
		/// </summary>		
		public decimal? Discount { get { return _discount; } set { _discount = value;} }
		
		 
		/// <summary>
		/// 操作员
		/// </summary>		
		public int CreateUserID { get { return _createuserid; } set { _createuserid = value;} }
		
		 
		/// <summary>
		/// 操作时间
		/// </summary>		
		public DateTime CreateTime { get { return _createtime; } set { _createtime = value;} }
		
		 
		/// <summary>
		/// 经手人
		/// </summary>		
		public int? EmployeeID { get { return _employeeid; } set { _employeeid = value;} }
		
		 
		/// <summary>
		/// 备注
		/// </summary>		
		public string Remarks { get { return _remarks; } set { _remarks = value;} }
		#endregion
	}
}
