/*
 * Contract to place a trade order, returning a string result, and to close the service.
 */
using Torvavan.Common;

namespace Torvavan.Service
{
    public interface IPlaceOrderService
    {
        ServiceResult<string> OrderTrade(int userID, int acountID, int position, int amount, decimal orginalRate, int symbolID,string CycleType);
        void CloseService();
    }
}
