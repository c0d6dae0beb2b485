/*
 * Holds one warehouse record with an id, a name, a creation date and remarks, as a serializable
 * object with plain properties.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// base_Warehouse:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class base_Warehouse
	{
		public base_Warehouse()
		{}
		#region Model
		private int _warehouseid;
		private string _warehousename;
		/// <summary>
		/// CreateDate is non-nullable and is not set by the constructor, so it reads
		/// DateTime.MinValue until assigned.
		/// </summary>
		private DateTime _createdate;
		private string _remarks;
		public int WarehouseID
		{
			set{ _warehouseid=value;}
			get{return _warehouseid;}
		}
		public string WarehouseName
		{
			set{ _warehousename=value;}
			get{return _warehousename;}
		}
		public DateTime CreateDate
		{
			set{ _createdate=value;}
			get{return _createdate;}
		}
		public string Remarks
		{
			set{ _remarks=value;}
			get{return _remarks;}
		}
		#endregion Model
	}
}
