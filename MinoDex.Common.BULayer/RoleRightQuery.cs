using System;
using MinoDex.SubstrateLayer.BULayer;
using MinoDex.SubstrateLayer.DALayer;


namespace MinoDex.Common.BULayer
{
	/// <summary>
	/// 角色权限查询条件
	/// </summary>
	[Serializable]
	public class RoleRightQuery 
	{
	}
}
