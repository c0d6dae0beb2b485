/*
 * Holds one line of a purchase as serializable properties over private fields. BuyID links the
 * line to its parent purchase record and GoodsID links it to a goods item.
 */
using System;


namespace IXDEBEX.Model
{
		
 
	[Serializable]
	public class BuyDetail
	{
		#region private variables

		private int _buydetid;
		private int _buyid;
		private int _goodsid;
		/// <summary>
		/// Price, count and amount start as null, unlike the zeroed totals on the purchase header.
		/// Nothing here multiplies price by count, so a line's amount is whatever the caller
		/// stores.
		/// </summary>
		private decimal? _buyprice;
		private decimal? _buycount;
		private decimal? _buyamount;
		/// <summary>
		/// Non-nullable, so an unset line time reads as DateTime.MinValue.
		/// </summary>
		private DateTime _buydettime;
		private string _remarks;
		#endregion

		#region Public Properties
		
		 
		/// <summary>
		/// BuyDetID
		/// </summary>		
		public int BuyDetID { get { return _buydetid; } set { _buydetid = value;} }
		
		 
		/// <summary>
		/// 采购单ID
		/// </summary>		
		public int BuyID { get { return _buyid; } set { _buyid = value;} }
		
		 
		/// <summary>
		/// 商品ID
		/// </summary>		
		public int GoodsID { get { return _goodsid; } set { _goodsid = value;} }
		
		 
		/// <summary>
		/// 采购单价
		/// </summary>		
		public decimal? BuyPrice { get { return _buyprice; } set { _buyprice = value;} }
		
		 
		/// <summary>
		/// 采购数量
		/// </summary>		
		public decimal? BuyCount { get { return _buycount; } set { _buycount = value;} }
		
		 
		/// <summary>
		/// 采购金额
		/// </summary>		
		public decimal? BuyAmount { get { return _buyamount; } set { _buyamount = value;} }
		
		 
		/// <summary>
		/// 采购日期
		/// </summary>		
		public DateTime BuyDetTime { get { return _buydettime; } set { _buydettime = value;} }
		
		 
		/// <summary>
		/// 备注
		/// </summary>		
		public string Remarks { get { return _remarks; } set { _remarks = value;} }
		#endregion
	}
}
