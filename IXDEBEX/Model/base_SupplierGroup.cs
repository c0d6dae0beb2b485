/*
 * Holds one supplier group as a serializable record with a name, an optional parent and an
 * optional sort number, mirroring the shape of base_GoodsGroup without Unit.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// 供应商分组表
	/// </summary>
	[Serializable]
	public class base_SupplierGroup
	{
		public base_SupplierGroup()
		{}
		#region Model
		private int _suppliergroupid;
		private string _groupname;
		/// <summary>
		/// Nullable parent and order values let a group have neither. Nothing here prevents a group
		/// from naming itself as its parent.
		/// </summary>
		private int? _parentid;
		private int? _ordernum;
		private string _remarks;
		public int SupplierGroupID
		{
			set{ _suppliergroupid=value;}
			get{return _suppliergroupid;}
		}
		public string GroupName
		{
			set{ _groupname=value;}
			get{return _groupname;}
		}
		public int? ParentID
		{
			set{ _parentid=value;}
			get{return _parentid;}
		}
		public int? OrderNum
		{
			set{ _ordernum=value;}
			get{return _ordernum;}
		}
		public string Remarks
		{
			set{ _remarks=value;}
			get{return _remarks;}
		}
		#endregion Model
	}
}
