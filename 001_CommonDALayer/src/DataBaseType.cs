namespace Common.DALayer
{
	/// <summary>
	/// DataBaseTypeDataBaseType 資料庫類型列舉類別.
	/// </summary>
	public enum DataBaseType
	{
		Oracle,
		SQLServer,
		Access
	}
}
