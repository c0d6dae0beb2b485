/*
 * Holds one detail line as a serializable set of fields. Its TransID shares its name and type with
 * TransOther.TransID, and it carries a price, count and amount for one GoodsID.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// TransOtherDetail:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class TransOtherDetail
	{
		public TransOtherDetail()
		{}
		#region Model
		private int _detid;
		private int _transid;
		private int _goodsid;
		/// <summary>
		/// Price, Count and Amount are separate nullable values with no rule tying them. For
		/// example, a price of 3 and a count of 1.5 give an Amount of 4.5 only if the caller stores
		/// it.
		/// </summary>
		private decimal? _price;
		private decimal? _count;
		private decimal? _amount;
		/// <summary>
		/// DetTime reads DateTime.MinValue until set.
		/// </summary>
		private DateTime _dettime;
		private string _remarks;
		public int DetID
		{
			set{ _detid=value;}
			get{return _detid;}
		}
		public int TransID
		{
			set{ _transid=value;}
			get{return _transid;}
		}
		public int GoodsID
		{
			set{ _goodsid=value;}
			get{return _goodsid;}
		}
		public decimal? Price
		{
			set{ _price=value;}
			get{return _price;}
		}
		public decimal? Count
		{
			set{ _count=value;}
			get{return _count;}
		}
		public decimal? Amount
		{
			set{ _amount=value;}
			get{return _amount;}
		}
		public DateTime DetTime
		{
			set{ _dettime=value;}
			get{return _dettime;}
		}
		public string Remarks
		{
			set{ _remarks=value;}
			get{return _remarks;}
		}
		#endregion Model
	}
}
