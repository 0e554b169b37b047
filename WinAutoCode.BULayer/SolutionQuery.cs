/*
 * Holds only a sort field and direction, defaulting to ID descending, each padded with spaces.
 */
using System;

namespace WinAutoCode.BULayer
{
    /// <summary>
    ///SolutionQuery查询类，用于定义多条件组合查询
    ///</summary>
    [Serializable]
    public class SolutionQuery
    {

        public string SortField = " ID ";
        public string SortDir = " DESC ";

        public SolutionQuery()
        { }
    }
}
