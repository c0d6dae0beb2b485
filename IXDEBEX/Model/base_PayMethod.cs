/*
 * Holds one payment method, with optional bank details and both a starting and a current balance,
 * as serializable properties over private fields.
 */
using System;


namespace IXDEBEX.Model
{
	
 
	[Serializable]
	public class base_PayMethod
	{
		#region private variables

		private int _paymethodid;
		private string _paymethodname;
		/// <summary>
		/// Bank name and account are free strings with no format check, and either can be null.
		/// </summary>
		private string _bankname;
		private string _bankaccount;
		/// <summary>
		/// Both balances start as null. Nothing here moves money between InitialAmount and Amount,
		/// so a caller recording a payment must update Amount itself.
		/// </summary>
		private decimal? _initialamount;
		private decimal? _amount;
		private string _remarks;
		#endregion

		#region Public Properties
		
		 
		/// <summary>
		/// PayMethodID
		/// </summary>		
		public int PayMethodID { get { return _paymethodid; } set { _paymethodid = value;} }
		
		 
		/// <summary>
		/// 付款方式
		/// </summary>		
		public string PayMethodName { get { return _paymethodname; } set { _paymethodname = value;} }
		
		 
		/// <summary>
		/// 银行名称
		/// </summary>		
		public string BankName { get { return _bankname; } set { _bankname = value;} }
		
		 
		/// <summary>
		/// 银行账户
		/// </summary>		
		public string BankAccount { get { return _bankaccount; } set { _bankaccount = value;} }
		
		 
		/// <summary>
		/// 初始金额
		/// </summary>		
		public decimal? InitialAmount { get { return _initialamount; } set { _initialamount = value;} }
		
		 
		/// <summary>
		/// 当前余额
		/// </summary>		
		public decimal? Amount { get { return _amount; } set { _amount = value;} }
		
		 
		/// <summary>
		/// 备注
		/// </summary>		
		public string Remarks { get { return _remarks; } set { _remarks = value;} }
		#endregion
	}
}
