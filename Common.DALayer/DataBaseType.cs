namespace Common.DALayer
{
	/// <summary>
	/// DataBaseType 資料庫類型列舉類別.
	/// </summary>
	public enum DataBaseType
	{
		/// <summary>
		/// Values are implicit, Oracle being 0; reordering members renumbers them.
		/// </summary>
		Oracle,
		SQLServer,
		Access
	}
}
