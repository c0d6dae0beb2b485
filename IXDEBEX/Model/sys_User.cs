/*
 * Holds one user account's login, personal, contact and access fields as a serializable set of
 * fields behind plain get/set properties. UserID is the only non-nullable id. DeptID and RoleID
 * are nullable, unlike base_Employee.DeptID, so a user may belong to no department or role.
 * Disabled starts false, so a newly built user is enabled until a caller sets it.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// sys_User:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class sys_User
	{
		public sys_User()
		{}
		#region Model
		private int _userid;
		private string _userno;
		private string _username;
		private string _usertype;
		private string _pwd;
		private string _realname;
		private string _nickname;
		private string _sex;
		/// <summary>
		/// Birthday is nullable, so an unknown birthday stays null instead of DateTime.MinValue.
		/// </summary>
		private DateTime? _birthday;
		private string _tel;
		private string _mobile;
		private string _email;
		/// <summary>
		/// A nullable DeptID lets a user exist without a department. Callers must handle null
		/// before using it as a key.
		/// </summary>
		private int? _deptid;
		/// <summary>
		/// UserACL is an opaque string stored alongside RoleID. Nothing in this class merges it
		/// with the role's RoleACL.
		/// </summary>
		private string _useracl;
		private int? _roleid;
		private string _idcard;
		/// <summary>
		/// Disabled is a plain bool that defaults to false.
		/// </summary>
		private bool _disabled;
		private string _remarks;
		public int UserID
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		public string UserNO
		{
			set{ _userno=value;}
			get{return _userno;}
		}
		public string UserName
		{
			set{ _username=value;}
			get{return _username;}
		}
		public string UserType
		{
			set{ _usertype=value;}
			get{return _usertype;}
		}
		public string Pwd
		{
			set{ _pwd=value;}
			get{return _pwd;}
		}
		public string RealName
		{
			set{ _realname=value;}
			get{return _realname;}
		}
		public string NickName
		{
			set{ _nickname=value;}
			get{return _nickname;}
		}
		public string Sex
		{
			set{ _sex=value;}
			get{return _sex;}
		}
		public DateTime? Birthday
		{
			set{ _birthday=value;}
			get{return _birthday;}
		}
		public string Tel
		{
			set{ _tel=value;}
			get{return _tel;}
		}
		public string Mobile
		{
			set{ _mobile=value;}
			get{return _mobile;}
		}
		public string Email
		{
			set{ _email=value;}
			get{return _email;}
		}
		public int? DeptID
		{
			set{ _deptid=value;}
			get{return _deptid;}
		}
		public string UserACL
		{
			set{ _useracl=value;}
			get{return _useracl;}
		}
		public int? RoleID
		{
			set{ _roleid=value;}
			get{return _roleid;}
		}
		public string IDCard
		{
			set{ _idcard=value;}
			get{return _idcard;}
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
