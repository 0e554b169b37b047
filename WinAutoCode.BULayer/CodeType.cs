namespace WinAutoCode.BULayer
{
	/// <summary>
	/// CodeType 的摘要说明。
	/// </summary>
	public enum CodeType
	{
		/// <summary>
		/// An enumeration with a single member, declared in the BULayer namespace.
		/// </summary>
		aa
	}
}
