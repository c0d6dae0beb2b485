/*
 * Holds the stock of one goods item in one warehouse as serializable properties over private
 * fields. It is keyed by WarehouseID and GoodsID and carries the last in and out times and a
 * quantity.
 */
using System;

 
namespace IXDEBEX.Model
{		
 
	[Serializable]
	public class WarehouseStock
	{
		#region private variables

		private int _stockid;
		private int _warehouseid;
		private int _goodsid;
		/// <summary>
		/// Both times are nullable, so a warehouse and goods pair with no purchase or sale yet can
		/// read null.
		/// </summary>
		private DateTime? _lastbuytime;
		private DateTime? _lastselltime;
		/// <summary>
		/// The quantity starts as null, not 0, and nothing here stops it going negative.
		/// </summary>
		private decimal? _storagecount;
		#endregion

		#region Public Properties
		
		 
		/// <summary>
		/// StockID
		/// </summary>		
		public int StockID { get { return _stockid; } set { _stockid = value;} }
		
		 
		/// <summary>
		/// 仓库
		/// </summary>		
		public int WarehouseID { get { return _warehouseid; } set { _warehouseid = value;} }
		
		 
		/// <summary>
		/// 商品
		/// </summary>		
		public int GoodsID { get { return _goodsid; } set { _goodsid = value;} }
		
		 
		/// <summary>
		/// 最后进货时间
		/// </summary>		
		public DateTime? LastBuyTime { get { return _lastbuytime; } set { _lastbuytime = value;} }
		
		 
		/// <summary>
		/// 最后出货时间
		/// </summary>		
		public DateTime? LastSellTime { get { return _lastselltime; } set { _lastselltime = value;} }
		
		 
		/// <summary>
		/// 库存量
		/// </summary>		
		public decimal? StorageCount { get { return _storagecount; } set { _storagecount = value;} }
		#endregion
	}
}
