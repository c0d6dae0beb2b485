using System;
using Common.SQLServer;

namespace IXDEBEX.BLL
{
	/// <summary>
	/// 表的业务逻辑基类：按表名统计记录数
	/// </summary>
	public abstract class TableBLL
	{
		private readonly string _tableName;

		protected TableBLL(string tableName)
		{
			_tableName = tableName;
		}

		/// <summary>
		/// 获得符合条件的记录数；strWhere 为空时统计全部记录
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			string sql = "select count(1) from " + _tableName;
			if (strWhere != null && strWhere.Trim() != "")
			{
				sql += " where " + strWhere;
			}
			return Convert.ToInt32(DbHelperSQL.Query(sql).Tables[0].Rows[0][0]);
		}
	}

	/// <summary>
	/// 进货入库
	/// </summary>
	public class Buy : TableBLL
	{
		public Buy() : base("Buy") { }
	}

	/// <summary>
	/// 进货入库明细
	/// </summary>
	public class BuyDetail : TableBLL
	{
		public BuyDetail() : base("BuyDetail") { }
	}

	/// <summary>
	/// 销售出库
	/// </summary>
	public class Sell : TableBLL
	{
		public Sell() : base("Sell") { }
	}

	/// <summary>
	/// 销售出库明细
	/// </summary>
	public class SellDetail : TableBLL
	{
		public SellDetail() : base("SellDetail") { }
	}

	/// <summary>
	/// 其他库存变动
	/// </summary>
	public class TransOther : TableBLL
	{
		public TransOther() : base("TransOther") { }
	}

	/// <summary>
	/// 其他库存变动明细
	/// </summary>
	public class TransOtherDetail : TableBLL
	{
		public TransOtherDetail() : base("TransOtherDetail") { }
	}

	/// <summary>
	/// 付款单
	/// </summary>
	public class Pay : TableBLL
	{
		public Pay() : base("Pay") { }
	}

	/// <summary>
	/// 收款单
	/// </summary>
	public class Recv : TableBLL
	{
		public Recv() : base("Recv") { }
	}

	/// <summary>
	/// 其他收入支出
	/// </summary>
	public class PayRecvOther : TableBLL
	{
		public PayRecvOther() : base("PayRecvOther") { }
	}

	/// <summary>
	/// 商品
	/// </summary>
	public class base_Goods : TableBLL
	{
		public base_Goods() : base("base_Goods") { }
	}

	/// <summary>
	/// 供应商
	/// </summary>
	public class base_Supplier : TableBLL
	{
		public base_Supplier() : base("base_Supplier") { }
	}

	/// <summary>
	/// 客户
	/// </summary>
	public class base_Customer : TableBLL
	{
		public base_Customer() : base("base_Customer") { }
	}

	/// <summary>
	/// 职员
	/// </summary>
	public class base_Employee : TableBLL
	{
		public base_Employee() : base("base_Employee") { }
	}
}
