/*
 * Holds the notice search filters as strings that NoticeManager.Search reads. An empty string
 * means that filter is not applied.
 */
using System;

namespace MinoDex.Common.BULayer
{
	/// <summary>
	/// 通知公告查询条件
	/// </summary>
	[Serializable]
    public class NoticeQuery
	{

		/// <summary>
		/// Fills an existing object rather than creating one, and overwrites every field.
		/// </summary>
		public void NoticeQueryInstance(string paramTitle,
            string paramDateTime,
            string paramPeriod,
            string paramStartDate,
            string paramHour,
            string paramMinute,
            string paramStartTime,
            string paramEffectual)
		{
			Title = paramTitle;
			DateTime = paramDateTime;
			Period = paramPeriod;
			StartDate = paramStartDate;
			Hour = paramHour;
			Minute = paramMinute;
			// StartTime is a plain concatenation of date, hour and minute with nothing inserted
			// between them, so any separators the database needs must already be in the parts.
			StartTime = paramStartDate + paramHour + paramMinute;
			Effectual = paramEffectual;
		}

		public string Title = string.Empty;
		public string DateTime = string.Empty;
		public string Period = string.Empty;
		public string StartDate = string.Empty;
		public string Hour = string.Empty;
		public string Minute = string.Empty;
		public string StartTime = string.Empty;
		public string Effectual = string.Empty;
	}
}
