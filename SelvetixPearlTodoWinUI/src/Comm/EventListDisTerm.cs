/*
 * Pairs a display type with an untyped query term, so one object can describe which tasks a list
 * should show.
 */
namespace Selvetix.PearlTodo.WinUI.Comm
{
    using Selvetix.PearlTodo.Sys;

	/// <summary>
	/// 事务的显示条件
	/// </summary>
	sealed class EventListDisTerm
	{
		private emEventDisType _disType;
		/// <summary>
		/// 显示类型
		/// </summary>
		public emEventDisType DisType
		{
            get { return this._disType; }
            set { this._disType = value; }
		}

		private object _term;
		/// <summary>
		/// 查询条件
		/// </summary>
		public object Term
		{
            get { return this._term; }
            set { this._term = value; }
		}
	}
}
