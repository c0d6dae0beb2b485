/*
 * Holds one customer group as serializable properties over private fields, with a name, a nullable
 * ParentID, a nullable OrderNum and remarks.
 */
using System;

 
namespace IXDEBEX.Model
{
 
	[Serializable]
	public class base_CustomerGroup
	{
		#region private variables

		private int _customergroupid;
		private string _groupname;
		/// <summary>
		/// ParentID is a bare nullable int. The class holds no list of children and checks nothing
		/// about the link, so callers build any hierarchy and its ordering by OrderNum themselves.
		/// </summary>
		private int? _parentid;
		private int? _ordernum;
		private string _remarks;
		#endregion

		#region Public Properties
		
		 
		/// <summary>
		/// CustomerGroupID
		/// </summary>		
		public int CustomerGroupID { get { return _customergroupid; } set { _customergroupid = value;} }
		
		 
		/// <summary>
		/// 分组名称
		/// </summary>		
		public string GroupName { get { return _groupname; } set { _groupname = value;} }
		
		 
		/// <summary>
		/// 上级分组
		/// </summary>		
		public int? ParentID { get { return _parentid; } set { _parentid = value;} }
		
		 
		/// <summary>
		/// 排序号
		/// </summary>		
		public int? OrderNum { get { return _ordernum; } set { _ordernum = value;} }
		
		 
		/// <summary>
		/// 备注
		/// </summary>		
		public string Remarks { get { return _remarks; } set { _remarks = value;} }
		#endregion
	}
}
