/*
 * Holds four reminder search filters for RemindManager.Search. Any filter left empty is skipped,
 * and RemindQueryInstance overwrites all four at once.
 */
using System;

namespace MinoDex.Common.BULayer
{
	[Serializable]
	public  class RemindQuery
	{
		public void RemindQueryInstance(string paramTitle,
            string paramCreateDateStart,
            string paramCreateDateEnd,
            string paramType
        )
		{
			Title = paramTitle;
			CreateDateStart = paramCreateDateStart;
			CreateDateEnd = paramCreateDateEnd;
			Type = paramType;
		}

		public string Title = string.Empty;
		public string CreateDateStart = string.Empty;
		public string CreateDateEnd = string.Empty;
		public string Type = string.Empty;
	}
}
