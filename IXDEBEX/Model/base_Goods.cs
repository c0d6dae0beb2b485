/*
 * Holds one goods item as a serializable set of fields: codes and names, several price levels,
 * stock limits, stock figures, last trade times and a disabled flag. Each property only stores or
 * returns its field, and nothing here recalculates stock or prices after a buy or sale. Nullable
 * fields start null, the four non-nullable decimals start at 0 and Disabled starts false, so a new
 * item reads as enabled with zero stock.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// base_Goods:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class base_Goods
	{
		public base_Goods()
		{}
		#region Model
		private int _goodsid;
		private int _goodsgroupid;
		private string _goodscode;
		private string _goodsname;
		private string _pinyin;
		private string _spec;
		private string _unit;
		/// <summary>
		/// The buy and sell price fields, including SellPrice2 to SellPrice4 and MinSellPrice, are
		/// nullable and start null. No ordering such as MinSellPrice being at most DefaultSellPrice
		/// is enforced here.
		/// </summary>
		private decimal? _defaultbuyprice;
		private decimal? _defaultsellprice;
		private decimal? _sellprice2;
		private decimal? _sellprice3;
		private decimal? _sellprice4;
		private decimal? _minsellprice;
		private decimal? _lastbuyprice;
		/// <summary>
		/// StorageUp and StorageDown are nullable limits. This class does not compare StorageCount
		/// against them.
		/// </summary>
		private decimal? _storageup;
		private decimal? _storagedown;
		/// <summary>
		/// InitialCount, InitialCalPrice, StorageCount and CalculatePrice are non-nullable
		/// decimals, so they read 0 when unset and never return null. Code reading them cannot tell
		/// a real 0 from a value never assigned.
		/// </summary>
		private decimal _initialcount;
		private decimal _initialcalprice;
		private decimal _storagecount;
		private decimal _calculateprice;
		/// <summary>
		/// BarCode is free text with no format or uniqueness check here.
		/// </summary>
		private string _barcode;
		/// <summary>
		/// LastBuyTime and LastSellTime are nullable and are not updated by LastBuyPrice or any
		/// other setter.
		/// </summary>
		private DateTime? _lastbuytime;
		private DateTime? _lastselltime;
		/// <summary>
		/// Disabled defaults to false, so a newly built item counts as enabled until set otherwise.
		/// </summary>
		private bool _disabled;
		private string _remarks;
		public int GoodsID
		{
			set{ _goodsid=value;}
			get{return _goodsid;}
		}
		public int GoodsGroupID
		{
			set{ _goodsgroupid=value;}
			get{return _goodsgroupid;}
		}
		public string GoodsCode
		{
			set{ _goodscode=value;}
			get{return _goodscode;}
		}
		public string GoodsName
		{
			set{ _goodsname=value;}
			get{return _goodsname;}
		}
		public string PinYin
		{
			set{ _pinyin=value;}
			get{return _pinyin;}
		}
		public string Spec
		{
			set{ _spec=value;}
			get{return _spec;}
		}
		public string Unit
		{
			set{ _unit=value;}
			get{return _unit;}
		}
		public decimal? DefaultBuyPrice
		{
			set{ _defaultbuyprice=value;}
			get{return _defaultbuyprice;}
		}
		public decimal? DefaultSellPrice
		{
			set{ _defaultsellprice=value;}
			get{return _defaultsellprice;}
		}
		public decimal? SellPrice2
		{
			set{ _sellprice2=value;}
			get{return _sellprice2;}
		}
		public decimal? SellPrice3
		{
			set{ _sellprice3=value;}
			get{return _sellprice3;}
		}
		public decimal? SellPrice4
		{
			set{ _sellprice4=value;}
			get{return _sellprice4;}
		}
		public decimal? MinSellPrice
		{
			set{ _minsellprice=value;}
			get{return _minsellprice;}
		}
		public decimal? LastBuyPrice
		{
			set{ _lastbuyprice=value;}
			get{return _lastbuyprice;}
		}
		public decimal? StorageUp
		{
			set{ _storageup=value;}
			get{return _storageup;}
		}
		public decimal? StorageDown
		{
			set{ _storagedown=value;}
			get{return _storagedown;}
		}
		public decimal InitialCount
		{
			set{ _initialcount=value;}
			get{return _initialcount;}
		}
		public decimal InitialCalPrice
		{
			set{ _initialcalprice=value;}
			get{return _initialcalprice;}
		}
		public decimal StorageCount
		{
			set{ _storagecount=value;}
			get{return _storagecount;}
		}
		public decimal CalculatePrice
		{
			set{ _calculateprice=value;}
			get{return _calculateprice;}
		}
		public string BarCode
		{
			set{ _barcode=value;}
			get{return _barcode;}
		}
		public DateTime? LastBuyTime
		{
			set{ _lastbuytime=value;}
			get{return _lastbuytime;}
		}
		public DateTime? LastSellTime
		{
			set{ _lastselltime=value;}
			get{return _lastselltime;}
		}
		public bool Disabled
		{
			set{ _disabled=value;}
			get{return _disabled;}
		}
		public string Remarks
		{
			set{ _remarks=value;}
			get{return _remarks;}
		}
		#endregion Model
	}
}
