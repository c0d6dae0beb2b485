/*
 * Holds one role as a serializable record with a name, an access string, an optional grade and
 * remarks.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// sys_Role:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class sys_Role
	{
		public sys_Role()
		{}
		#region Model
		private int _roleid;
		private string _rolename;
		/// <summary>
		/// RoleACL is stored as an opaque string. This class neither parses it nor checks it
		/// against sys_User.UserACL.
		/// </summary>
		private string _roleacl;
		/// <summary>
		/// RoleGrade is nullable and starts null, so an ungraded role is distinct from grade 0.
		/// </summary>
		private int? _rolegrade;
		private string _remarks;
		public int RoleID
		{
			set{ _roleid=value;}
			get{return _roleid;}
		}
		public string RoleName
		{
			set{ _rolename=value;}
			get{return _rolename;}
		}
		public string RoleACL
		{
			set{ _roleacl=value;}
			get{return _roleacl;}
		}
		public int? RoleGrade
		{
			set{ _rolegrade=value;}
			get{return _rolegrade;}
		}
		public string Remarks
		{
			set{ _remarks=value;}
			get{return _remarks;}
		}
		#endregion Model
	}
}
