/*
 * Holds one goods group as a serializable record with a name, a unit, an optional parent and an
 * optional sort number.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// 货物分组
	/// </summary>
	[Serializable]
	public class base_GoodsGroup
	{
		public base_GoodsGroup()
		{}
		#region Model
		private int _goodsgroupid;
		private string _groupname;
		/// <summary>
		/// Unit is stored separately from base_Goods.Unit, and nothing here copies one to the
		/// other.
		/// </summary>
		private string _unit;
		/// <summary>
		/// ParentID and OrderNum are nullable, so a group can have no parent value and no position.
		/// No check stops ParentID from equalling GoodsGroupID.
		/// </summary>
		private int? _parentid;
		private int? _ordernum;
		private string _remarks;
		public int GoodsGroupID
		{
			set{ _goodsgroupid=value;}
			get{return _goodsgroupid;}
		}
		public string GroupName
		{
			set{ _groupname=value;}
			get{return _groupname;}
		}
		public string Unit
		{
			set{ _unit=value;}
			get{return _unit;}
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
