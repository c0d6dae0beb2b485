/*
 * Holds one configuration key and value as two strings. Nothing here enforces unique keys or
 * parses the value, so callers convert ConfigValue themselves.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// 系统配置参数表
	/// </summary>
	[Serializable]
	public class sys_Config
	{
		public sys_Config()
		{}
		#region Model
		private string _configkey;
		private string _configvalue;
		public string ConfigKey
		{
			set{ _configkey=value;}
			get{return _configkey;}
		}
		public string ConfigValue
		{
			set{ _configvalue=value;}
			get{return _configvalue;}
		}
		#endregion Model
	}
}
