/*
 * Holds one purchase record as a serializable set of properties, each reading and writing its own
 * private field with no validation or side effects. The integer IDs point at other records, such
 * as the supplier, warehouse and transaction type, and nothing here checks that those records
 * exist. The four money fields start at zero, so a fresh instance reports 0 for them rather than
 * null.
 */
using System;


namespace IXDEBEX.Model
{
		
 
	/// <summary>
	/// [Serializable] lets formatters that rely on it copy the private fields below, so renaming or
	/// retyping a field changes the serialized shape.
	/// </summary>
	[Serializable]
	public class Buy
	{
		#region private variables

		private int _buyid;
		private string _buyno;
		private int _transtypeid;
		private DateTime _buytime;
		private int _supplierid;
		/// <summary>
		/// Starting these nullable amounts at 0 means a new purchase reads 0 until a caller sets
		/// null explicitly. Nothing here derives one amount from another, so keeping LeftAmount in
		/// step with BuyAmount, PayAmount and Discount is left to the caller.
		/// </summary>
		private decimal? _buyamount= 0;
		private decimal? _payamount= 0;
		private decimal? _leftamount= 0;
		private decimal? _discount= 0;
		private int _createuserid;
		private DateTime _createtime;
		private int _warehouseid;
		/// <summary>
		/// EmployeeID is the only nullable ID here. Unset int IDs read as 0, and the unset DateTime
		/// fields read as DateTime.MinValue, which cannot be told apart from a value that was set
		/// explicitly.
		/// </summary>
		private int? _employeeid;
		private string _state;
		private string _remarks;
		#endregion

		#region Public Properties
		
		 
		/// <summary>
		/// BuyID
		/// </summary>		
		public int BuyID { get { return _buyid; } set { _buyid = value;} }
		
		 
		/// <summary>
		/// 采购单号
		/// </summary>		
		public string BuyNO { get { return _buyno; } set { _buyno = value;} }
		
		 
		/// <summary>
		/// 事务类型
		/// </summary>		
		public int TransTypeID { get { return _transtypeid; } set { _transtypeid = value;} }
		
		 
		/// <summary>
		/// 采购日期
		/// </summary>		
		public DateTime BuyTime { get { return _buytime; } set { _buytime = value;} }
		
		 
		/// <summary>
		/// 供应商
		/// </summary>		
		public int SupplierID { get { return _supplierid; } set { _supplierid = value;} }
		
		 
		/// <summary>
		/// 采购金额
		/// </summary>		
		public decimal? BuyAmount { get { return _buyamount; } set { _buyamount = value;} }
		
		 
		/// <summary>
		/// 已付金额
		/// </summary>		
		public decimal? PayAmount { get { return _payamount; } set { _payamount = value;} }
		
		 
		/// <summary>
		/// 剩余金额
		/// </summary>		
		public decimal? LeftAmount { get { return _leftamount; } set { _leftamount = value;} }
		
		 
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
		/// 仓库
		/// </summary>		
		public int WarehouseID { get { return _warehouseid; } set { _warehouseid = value;} }
		
		 
		/// <summary>
		/// 经手人
		/// </summary>		
		public int? EmployeeID { get { return _employeeid; } set { _employeeid = value;} }
		
		 
		/// <summary>
		/// 单据状态
		/// </summary>		
		public string State { get { return _state; } set { _state = value;} }
		
		 
		/// <summary>
		/// 备注
		/// </summary>		
		public string Remarks { get { return _remarks; } set { _remarks = value;} }
		#endregion
	}
}
