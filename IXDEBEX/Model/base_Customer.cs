/*
 * Holds one customer's contact, banking and pricing details as a serializable set of fields behind
 * plain get/set properties. Only CustomerID and CustomerGroupID are value types, and they read 0
 * when unset. The other fields are strings or nullable decimals that start null. Nothing checks
 * formats, such as of Email or Mobile, and nothing fills one field from another.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// 客户资料表
	/// </summary>
	[Serializable]
	public class base_Customer
	{
		public base_Customer()
		{}
		#region Model
		private int _customerid;
		private int _customergroupid;
		private string _customername;
		/// <summary>
		/// PinYin is stored exactly as assigned. No property here derives it from CustomerName, so
		/// the two can drift apart unless the caller sets both.
		/// </summary>
		private string _pinyin;
		private string _fax;
		private string _connectman;
		private string _tel;
		private string _mobile;
		private string _email;
		private string _address;
		private string _companyaddress;
		/// <summary>
		/// ConsumeCount and Discount are nullable and start null, so a discount that was never set
		/// is null rather than 0.
		/// </summary>
		private decimal? _consumecount;
		private decimal? _discount;
		/// <summary>
		/// DefaultSellPrice is a string here, while base_Goods has a decimal? property of the same
		/// name. Any parsing or numeric use of this one is up to the caller.
		/// </summary>
		private string _defaultsellprice;
		/// <summary>
		/// Bank, BankName and BankAccount are three independent strings with no format or
		/// consistency checks.
		/// </summary>
		private string _bank;
		private string _bankname;
		private string _bankaccount;
		private string _remarks;
		public int CustomerID
		{
			set{ _customerid=value;}
			get{return _customerid;}
		}
		public int CustomerGroupID
		{
			set{ _customergroupid=value;}
			get{return _customergroupid;}
		}
		public string CustomerName
		{
			set{ _customername=value;}
			get{return _customername;}
		}
		public string PinYin
		{
			set{ _pinyin=value;}
			get{return _pinyin;}
		}
		public string Fax
		{
			set{ _fax=value;}
			get{return _fax;}
		}
		public string ConnectMan
		{
			set{ _connectman=value;}
			get{return _connectman;}
		}
		public string Tel
		{
			set{ _tel=value;}
			get{return _tel;}
		}
		public string Mobile
		{
			set{ _mobile=value;}
			get{return _mobile;}
		}
		public string Email
		{
			set{ _email=value;}
			get{return _email;}
		}
		public string Address
		{
			set{ _address=value;}
			get{return _address;}
		}
		public string CompanyAddress
		{
			set{ _companyaddress=value;}
			get{return _companyaddress;}
		}
		public decimal? ConsumeCount
		{
			set{ _consumecount=value;}
			get{return _consumecount;}
		}
		public decimal? Discount
		{
			set{ _discount=value;}
			get{return _discount;}
		}
		public string DefaultSellPrice
		{
			set{ _defaultsellprice=value;}
			get{return _defaultsellprice;}
		}
		public string Bank
		{
			set{ _bank=value;}
			get{return _bank;}
		}
		public string BankName
		{
			set{ _bankname=value;}
			get{return _bankname;}
		}
		public string BankAccount
		{
			set{ _bankaccount=value;}
			get{return _bankaccount;}
		}
		public string Remarks
		{
			set{ _remarks=value;}
			get{return _remarks;}
		}
		#endregion Model
	}
}
