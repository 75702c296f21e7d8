/*
 * Contract for paged user-center queries, each taking a user ID, a where filter and page settings:
 * current-day and history orders, which default to descending order, customers, and capital flow;
 * plus closing the service.
 */
using System.ServiceModel;
using Torvavan.Common;
using Torvavan.TradeEngine.Model;

namespace Torvavan.Service
{
    public interface IUserCenterService
    {
        ServiceResult<PagingEntity<view_orderlist>> QueryOrderByCurrentDay(string userId, int page,int PageCount, string where, string orderby="desc");
        ServiceResult<PagingEntity<view_orderlist>> QueryOrderByHistory(string userId, int page, int PageCount, string where, string orderby="desc");
        ServiceResult<PagingEntity<view_mycustomer>> QueryMyCustomer(string userId, string where, int page, int pageSize);
        ServiceResult<PagingEntity<view_capital_flow>> QueryCapitalFlow(string userId, string where, int page, int pageSize);
        void CloseService();
    }
}
