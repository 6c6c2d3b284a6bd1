/*
 * Declares the business-layer queue operations: listing, taking, calling, seating, requeueing and
 * printing numbers, each returning an APIResult.
 */
namespace JalviNo.Dinner.MobileShop.NetworkMiddleware.Interface
{
    public interface IQueuingNumServices : IBaseBusiness
    {
        APIResult QuerQueuingList(string uuid, string tableType);
        APIResult TakeQueuing(string uuid, string phone, string memberNo, string presonNum);
        APIResult CallQueuing(string uuid, string tableType, string cellNo);
        /// <summary>
        /// Here presonNum is an int, unlike the string in TakeQueuing.
        /// </summary>
        APIResult OpernTableToQueuing(string uuid, string cellNo, string tableNo, int presonNum, string operId);
        APIResult PassQueuing(string uuid, string cellNo);
        APIResult PrintNo(string quequeno);
    }
}
