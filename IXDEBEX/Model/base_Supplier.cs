/*
 * Holds one supplier's contact, web and banking details as a serializable set of fields behind
 * plain get/set properties. Only SupplierID and SupplierGroupID are value types and read 0 when
 * unset. The rest are strings that start null and are not checked for format.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// base_Supplier:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class base_Supplier
	{
		public base_Supplier()
		{}
		#region Model
		private int _supplierid;
		/// <summary>
		/// SupplierGroupID is a non-nullable int, so a supplier saved without a group carries 0
		/// rather than null.
		/// </summary>
		private int _suppliergroupid;
		private string _suppliername;
		/// <summary>
		/// PinYin is stored as given and is not derived from SupplierName here.
		/// </summary>
		private string _pinyin;
		private string _fax;
		private string _connectman;
		private string _tel;
		private string _mobile;
		private string _email;
		private string _address;
		/// <summary>
		/// HomePage is a plain string, and nothing checks that it parses as a URL.
		/// </summary>
		private string _homepage;
		/// <summary>
		/// Bank, BankName and BankAccount are independent strings with no checks between them.
		/// </summary>
		private string _bank;
		private string _bankname;
		private string _bankaccount;
		private string _remarks;
		public int SupplierID
		{
			set{ _supplierid=value;}
			get{return _supplierid;}
		}
		public int SupplierGroupID
		{
			set{ _suppliergroupid=value;}
			get{return _suppliergroupid;}
		}
		public string SupplierName
		{
			set{ _suppliername=value;}
			get{return _suppliername;}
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
		public string HomePage
		{
			set{ _homepage=value;}
			get{return _homepage;}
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
