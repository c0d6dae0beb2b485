/*
 * Holds one named item with a free-text Type as a serializable record with plain get/set
 * properties.
 */
using System;
namespace IXDEBEX.Model
{
	/// <summary>
	/// 收支计算项目表
	/// </summary>
	[Serializable]
	public class base_RecvPayType
	{
		public base_RecvPayType()
		{}
		#region Model
		private int _recvpaytypeid;
		private string _recvpaytypename;
		/// <summary>
		/// Type is an unchecked string with no initializer, so it is null on a new object, and no
		/// allowed values are enforced in this class.
		/// </summary>
		private string _type;
		private string _remarks;
		public int RecvPayTypeID
		{
			set{ _recvpaytypeid=value;}
			get{return _recvpaytypeid;}
		}
		public string RecvPayTypeName
		{
			set{ _recvpaytypename=value;}
			get{return _recvpaytypename;}
		}
		public string Type
		{
			set{ _type=value;}
			get{return _type;}
		}
		public string Remarks
		{
			set{ _remarks=value;}
			get{return _remarks;}
		}
		#endregion Model
	}
}
