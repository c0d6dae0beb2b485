/*
 * Holds one log entry, with who, when, which app and module, the client IP, a type and the
 * recorded text, as a serializable set of plain fields.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// 系统操作日志
	/// </summary>
	[Serializable]
	public class sys_Log
	{
		public sys_Log()
		{}
		#region Model
		private int _logid;
		private string _username;
		/// <summary>
		/// LogTime is not filled by the constructor, so it reads DateTime.MinValue unless the
		/// caller sets it.
		/// </summary>
		private DateTime _logtime;
		private string _appname;
		private string _modulename;
		private string _clientip;
		/// <summary>
		/// LogType and Record are free-form strings with no allowed values or length limits
		/// enforced here.
		/// </summary>
		private string _logtype;
		private string _record;
		public int LogID
		{
			set{ _logid=value;}
			get{return _logid;}
		}
		public string UserName
		{
			set{ _username=value;}
			get{return _username;}
		}
		public DateTime LogTime
		{
			set{ _logtime=value;}
			get{return _logtime;}
		}
		public string AppName
		{
			set{ _appname=value;}
			get{return _appname;}
		}
		public string ModuleName
		{
			set{ _modulename=value;}
			get{return _modulename;}
		}
		public string ClientIP
		{
			set{ _clientip=value;}
			get{return _clientip;}
		}
		public string LogType
		{
			set{ _logtype=value;}
			get{return _logtype;}
		}
		public string Record
		{
			set{ _record=value;}
			get{return _record;}
		}
		#endregion Model
	}
}
