/*
 * Maps the T_Notice table and its columns to string constants for building SQL text. Each column
 * is given as its bare name, as T_Notice.Column, and as the table name joined directly to the
 * column name, such as T_NoticeTitle. Besides the ID, SortCode, Description and four audit
 * columns, it names Title, DateTime, Promulgator, Content, StartTime, Period and three generic
 * columns, Item1 to Item3.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MinoDex.SubstrateLayer.DALayer;

///实体映射语句
namespace MinoDex.Common.BULayer.Schema
{
	/// <summary>
	/// The validity flag here is the column Enable, not Enabled as in the other tables, so code
	/// building a filter on it must use Notice.Enable. Inside this class, the simple name DateTime
	/// resolves to the string field, not to System.DateTime. All fields are static and writable,
	/// and their values are shared by every caller in the process.
	/// </summary>
	public class Notice{
	   /// <summary>
	   /// Holds no state; the static members are used through the class name.
	   /// </summary>
	   public Notice(){}
			//表名
			public static string TABLENAME = "T_Notice";
			//公告ID
			public static string ID = "ID";
			//公告ID
			public static string ID_FULL = "T_Notice.ID";
			//公告ID
			public static string ID_TABLE_FULL = "T_NoticeID";
			//标题
			public static string Title = "Title";
			//标题
			public static string Title_FULL = "T_Notice.Title";
			//标题
			public static string Title_TABLE_FULL = "T_NoticeTitle";
			//发布时间
			public static string DateTime = "DateTime";
			//发布时间
			public static string DateTime_FULL = "T_Notice.DateTime";
			//发布时间
			public static string DateTime_TABLE_FULL = "T_NoticeDateTime";
			//发布人
			public static string Promulgator = "Promulgator";
			//发布人
			public static string Promulgator_FULL = "T_Notice.Promulgator";
			//发布人
			public static string Promulgator_TABLE_FULL = "T_NoticePromulgator";
			//正文
			public static string Content = "Content";
			//正文
			public static string Content_FULL = "T_Notice.Content";
			//正文
			public static string Content_TABLE_FULL = "T_NoticeContent";
			//开始时间
			public static string StartTime = "StartTime";
			//开始时间
			public static string StartTime_FULL = "T_Notice.StartTime";
			//开始时间
			public static string StartTime_TABLE_FULL = "T_NoticeStartTime";
			//持续时间
			public static string Period = "Period";
			//持续时间
			public static string Period_FULL = "T_Notice.Period";
			//持续时间
			public static string Period_TABLE_FULL = "T_NoticePeriod";
			//编码
			public static string SortCode = "SortCode";
			//编码
			public static string SortCode_FULL = "T_Notice.SortCode";
			//编码
			public static string SortCode_TABLE_FULL = "T_NoticeSortCode";
			//内容1
			public static string Item1 = "Item1";
			//内容1
			public static string Item1_FULL = "T_Notice.Item1";
			//内容1
			public static string Item1_TABLE_FULL = "T_NoticeItem1";
			//内容2
			public static string Item2 = "Item2";
			//内容2
			public static string Item2_FULL = "T_Notice.Item2";
			//内容2
			public static string Item2_TABLE_FULL = "T_NoticeItem2";
			//内容3
			public static string Item3 = "Item3";
			//内容3
			public static string Item3_FULL = "T_Notice.Item3";
			//内容3
			public static string Item3_TABLE_FULL = "T_NoticeItem3";
			//有效标识
			public static string Enable = "Enable";
			//有效标识
			public static string Enable_FULL = "T_Notice.Enable";
			//有效标识
			public static string Enable_TABLE_FULL = "T_NoticeEnable";
			//说明
			public static string Description = "Description";
			//说明
			public static string Description_FULL = "T_Notice.Description";
			//说明
			public static string Description_TABLE_FULL = "T_NoticeDescription";
			//创建人
			public static string CreateStaffID = "CreateStaffID";
			//创建人
			public static string CreateStaffID_FULL = "T_Notice.CreateStaffID";
			//创建人
			public static string CreateStaffID_TABLE_FULL = "T_NoticeCreateStaffID";
			//创建时间
			public static string CreateDate = "CreateDate";
			//创建时间
			public static string CreateDate_FULL = "T_Notice.CreateDate";
			//创建时间
			public static string CreateDate_TABLE_FULL = "T_NoticeCreateDate";
			//修改人
			public static string ModifyStaffID = "ModifyStaffID";
			//修改人
			public static string ModifyStaffID_FULL = "T_Notice.ModifyStaffID";
			//修改人
			public static string ModifyStaffID_TABLE_FULL = "T_NoticeModifyStaffID";
			//修改时间
			public static string ModifyDate = "ModifyDate";
			//修改时间
			public static string ModifyDate_FULL = "T_Notice.ModifyDate";
			//修改时间
			public static string ModifyDate_TABLE_FULL = "T_NoticeModifyDate";

	}
}
