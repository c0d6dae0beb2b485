/*
 * Holds one department as a serializable record with a name, an optional parent and an optional
 * sort number.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// 部门表
	/// </summary>
	[Serializable]
	public class sys_Department
	{
		public sys_Department()
		{}
		#region Model
		private int _deptid;
		private string _deptname;
		/// <summary>
		/// ParentID and OrderNum are nullable, so a department can have no parent and no order
		/// value. No check stops a department from naming itself as its parent.
		/// </summary>
		private int? _parentid;
		private int? _ordernum;
		private string _remarks;
		public int DeptID
		{
			set{ _deptid=value;}
			get{return _deptid;}
		}
		public string DeptName
		{
			set{ _deptname=value;}
			get{return _deptname;}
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
