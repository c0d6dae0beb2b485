/*
 * Holds one transaction-type row, with a code, a name, a counting category and a sequence number,
 * as serializable properties over private fields.
 */
using System;

namespace IXDEBEX.Model
{

 
	[Serializable]
	public class TransactionType
	{
		#region private variables

		private int _transtypeid;
		private string _transtypecode;
		private string _transtypename;
		/// <summary>
		/// CountType and Seq are plain ints with no range check. Any value is accepted, and 0 is
		/// what they hold when unset.
		/// </summary>
		private int _counttype;
		private int _seq;
		/// <summary>
		/// UpdateTime is nullable, so a row that was never updated can read null instead of
		/// DateTime.MinValue.
		/// </summary>
		private DateTime? _updatetime;
		private string _remarks;
		#endregion

		#region Public Properties
		
		 
		/// <summary>
		/// TransTypeID
		/// </summary>		
		public int TransTypeID { get { return _transtypeid; } set { _transtypeid = value;} }
		
		 
		/// <summary>
		/// 事务编码
		/// </summary>		
		public string TransTypeCode { get { return _transtypecode; } set { _transtypecode = value;} }
		
		 
		/// <summary>
		/// 事务名称
		/// </summary>		
		public string TransTypeName { get { return _transtypename; } set { _transtypename = value;} }
		
		 
		/// <summary>
		/// 计数类别
		/// </summary>		
		public int CountType { get { return _counttype; } set { _counttype = value;} }
		
		 
		/// <summary>
		/// 序列号
		/// </summary>		
		public int Seq { get { return _seq; } set { _seq = value;} }
		
		 
		/// <summary>
		/// 最后更新时间
		/// </summary>		
		public DateTime? UpdateTime { get { return _updatetime; } set { _updatetime = value;} }
		
		 
		/// <summary>
		/// 备注
		/// </summary>		
		public string Remarks { get { return _remarks; } set { _remarks = value;} }
		#endregion
	}
}
