/*
 * Two wrapper layers for the package query: QueryCusPackageDetailsInfoRetData holds a rows object,
 * and that rows object holds the list of package detail records.
 */
using System.Collections.Generic;

namespace GarroZo.Model.Professional
{
    /// <summary>
    /// 套餐查询
    /// </summary>
    public class QueryCusPackageDetailsInfoRetData
    {
        private QueryCusPackageDetailsInfoRetDataRows _baseMapResponse = new QueryCusPackageDetailsInfoRetDataRows();
        public QueryCusPackageDetailsInfoRetDataRows baseMapResponse
        {
            get { return _baseMapResponse; }
            set { _baseMapResponse = value; }
        }
    }

    public class QueryCusPackageDetailsInfoRetDataRows
    {
        /// <summary>
        /// Starts empty rather than null, so a reply with no packages enumerates zero times without
        /// a null check.
        /// </summary>
        private List<QueryCusPackageDetailsInfoRetDetail> _cusPackageResultList
            = new List<QueryCusPackageDetailsInfoRetDetail>();
        public List<QueryCusPackageDetailsInfoRetDetail> cusPackageResultList
        {
            get { return _cusPackageResultList; }
            set { _cusPackageResultList = value; }
        }
    }
}
