/*
 * Holds one line of a sale as a serializable set of fields. Its SellID shares its name and type
 * with Sell.SellID, and it carries a price, a count and an amount for one GoodsID.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// SellDetail:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class SellDetail
	{
		public SellDetail()
		{}
		#region Model
		private int _selldetid;
		private int _sellid;
		private int _goodsid;
		/// <summary>
		/// SellPrice, SellCount and SellAmount are independent nullable values. SellAmount is not
		/// derived from price times count in this class, so a caller changing the count from 4 to 5
		/// at price 2.5 must also change the amount from 10 to 12.5.
		/// </summary>
		private decimal? _sellprice;
		private decimal? _sellcount;
		private decimal? _sellamount;
		/// <summary>
		/// SellDetTime is non-nullable and reads DateTime.MinValue until assigned.
		/// </summary>
		private DateTime _selldettime;
		private string _remarks;
		public int SellDetID
		{
			set{ _selldetid=value;}
			get{return _selldetid;}
		}
		public int SellID
		{
			set{ _sellid=value;}
			get{return _sellid;}
		}
		public int GoodsID
		{
			set{ _goodsid=value;}
			get{return _goodsid;}
		}
		public decimal? SellPrice
		{
			set{ _sellprice=value;}
			get{return _sellprice;}
		}
		public decimal? SellCount
		{
			set{ _sellcount=value;}
			get{return _sellcount;}
		}
		public decimal? SellAmount
		{
			set{ _sellamount=value;}
			get{return _sellamount;}
		}
		public DateTime SellDetTime
		{
			set{ _selldettime=value;}
			get{return _selldettime;}
		}
		public string Remarks
		{
			set{ _remarks=value;}
			get{return _remarks;}
		}
		#endregion Model
	}
}
