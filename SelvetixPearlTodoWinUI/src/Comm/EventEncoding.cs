/*
 * Pairs a readable description with a short code string. The lazily built choice lists in
 * EventHelper and AlarmHelper use it to show text while keeping the code for storage.
 */
namespace Selvetix.PearlTodo.WinUI.Comm
{
	/// <summary>
	/// 事务编码类
	/// </summary>
	public sealed class EventEncoding
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public EventEncoding()
		{
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		public EventEncoding(string desc, string encoding)
		{
			this._desc = desc;
			this._encoding = encoding;
		}

		private string _desc;
		/// <summary>
		/// 描述
		/// </summary>
		public string Desc
		{
            get { return this._desc; }
            set { this._desc = value; }
		}
		private string _encoding;
		/// <summary>
		/// 编码
		/// </summary>
		public string Encoding
		{
            get { return this._encoding; }
            set { this._encoding = value; }
		}

	}
}
