/*
 * Entity class mapped to table Member, carrying only a string ID marked as the primary key by its
 * Column attribute.
 */
using System;
using MinoDex.SubstrateLayer.BULayer;

namespace MinoDex.Common.BULayer.Data
{
	/// <summary>
	/// 会员资料实体类, 对应表 Member
	/// </summary>
	[Table("Member")]
	[Serializable]
	public class MemberData : CommandBuilder<MemberData>
	{
		public MemberData()
		{
			this.InitObject(this);
		}

		/// <summary>主键</summary>
		[Column(SpecValue = ColumnType.PrimaryKey)]
		public string ID { get; set; }
	}
}
