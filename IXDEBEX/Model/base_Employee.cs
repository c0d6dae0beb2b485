/*
 * Holds one employee record as a serializable set of fields with plain get/set properties.
 * EmployeeID and DeptID are non-nullable ints. The two dates are nullable, and IsLeave is the only
 * field with a non-null string default. No property reacts to another, so leaving or rejoining
 * must be reflected by the caller in both IsLeave and LeaveDate.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// base_Employee:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class base_Employee
	{
		public base_Employee()
		{}
		#region Model
		private int _employeeid;
		private int _deptid;
		private string _employeeno;
		private string _employeename;
		private string _pinyin;
		private string _sex;
		/// <summary>
		/// JobDate and LeaveDate are nullable, so an unknown date stays null instead of
		/// DateTime.MinValue.
		/// </summary>
		private DateTime? _jobdate;
		private DateTime? _leavedate;
		private string _tel;
		private string _mobile;
		private string _email;
		/// <summary>
		/// Starts as the literal "否" rather than null, so a new employee reads that value from
		/// IsLeave. Setting LeaveDate does not change it.
		/// </summary>
		private string _isleave="否";
		private string _remarks;
		public int EmployeeID
		{
			set{ _employeeid=value;}
			get{return _employeeid;}
		}
		public int DeptID
		{
			set{ _deptid=value;}
			get{return _deptid;}
		}
		public string EmployeeNO
		{
			set{ _employeeno=value;}
			get{return _employeeno;}
		}
		public string EmployeeName
		{
			set{ _employeename=value;}
			get{return _employeename;}
		}
		public string PinYin
		{
			set{ _pinyin=value;}
			get{return _pinyin;}
		}
		public string Sex
		{
			set{ _sex=value;}
			get{return _sex;}
		}
		public DateTime? JobDate
		{
			set{ _jobdate=value;}
			get{return _jobdate;}
		}
		public DateTime? LeaveDate
		{
			set{ _leavedate=value;}
			get{return _leavedate;}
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
		public string IsLeave
		{
			set{ _isleave=value;}
			get{return _isleave;}
		}
		public string Remarks
		{
			set{ _remarks=value;}
			get{return _remarks;}
		}
		#endregion Model
	}
}
