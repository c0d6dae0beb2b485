/*
 * Holds one client record as four private fields behind plain get/set properties that do no
 * checks. The [Serializable] mark lets runtime serializers persist these private fields by name,
 * so renaming a field breaks reading data saved earlier.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// 客户端信息表
	/// </summary>
	[Serializable]
	public class ClientInfo
	{
		public ClientInfo()
		{}
		#region Model
		private int _clientid;
		private string _clientcode;
		private string _clientip;
		private string _remarks;
		public int ClientID
		{
			set{ _clientid=value;}
			get{return _clientid;}
		}
		public string ClientCode
		{
			set{ _clientcode=value;}
			get{return _clientcode;}
		}
		public string ClientIP
		{
			set{ _clientip=value;}
			get{return _clientip;}
		}
		public string Remarks
		{
			set{ _remarks=value;}
			get{return _remarks;}
		}
		#endregion Model
	}
}
