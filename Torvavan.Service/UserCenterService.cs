/*
 * Wraps the user-center service client for paged queries of capital flow, customers and orders.
 * Each reply is converted into a ServiceResult of PagingEntity through ServiceResultParsing. Every
 * method logs exceptions and returns null instead of throwing, so a null from a query means the
 * call or the conversion failed, including when the client was never created.
 */
using System;
using System.Text;
using Torvavan.Common;
using Torvavan.TradeEngine.Model;
using System.Reflection;

namespace Torvavan.Service
{
    /// <summary>
    /// UserCenter用户数据服务
    /// </summary>
    public class UserCenterService : IUserCenterService
    {

        private UserCenterServiceRef.UserCenterServiceClient client;

        /// <summary>
        /// 构造Model Service 服务
        /// </summary>
        public UserCenterService()
        {
            try
            {
                // Stays null if construction fails. Every query then returns null, and
                // CloseService does nothing.
                client = new UserCenterServiceRef.UserCenterServiceClient();
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        public void CloseService()
        {
            try
            {
                if (client != null)
                {
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 查询资金流水
        /// </summary>
        public ServiceResult<PagingEntity< view_capital_flow>> QueryCapitalFlow(string userId, string where, int page, int pageSize)
        {
            try
            {
                // The where string and paging values are forwarded untouched; no filtering or
                // range checks happen here.
                return ServiceResultParsing.Convert<PagingEntity<view_capital_flow>>(client.QueryCapitalFlow(userId, where, page, pageSize));
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        /// <summary>
        /// 查询客户
        /// </summary>
        public ServiceResult<PagingEntity<view_mycustomer>> QueryMyCustomer(string userId, string where, int page, int pageSize)
        {
            try
            {
                // Same argument order as QueryCapitalFlow: user id, filter, then page and page
                // size.
                return ServiceResultParsing.Convert<PagingEntity<view_mycustomer>>(client.QueryMyCustomer(userId, where, page, pageSize));
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }


        /// <summary>
        /// 查询当天持仓
        /// </summary>
        public ServiceResult<PagingEntity<view_orderlist>> QueryOrderByCurrentDay(string userId, int page, int PageCount, string where, string orderby = "desc")
        {
            try
            {
                // The argument order differs from the two queries above: page and PageCount come
                // before where, followed by orderby, which is "desc" unless given.
                return ServiceResultParsing.Convert<PagingEntity<view_orderlist>>(  client.QueryOrderByCurrentDay(userId, page, PageCount, where, orderby));
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        /// <summary>
        /// 历史持仓
        /// </summary>
        public ServiceResult<PagingEntity<view_orderlist>> QueryOrderByHistory(string userId, int page, int PageCount, string where, string orderby = "desc")
        {
            try
            {
                // Same arguments and order as QueryOrderByCurrentDay, sent to the history
                // operation instead.
                return ServiceResultParsing.Convert<PagingEntity<view_orderlist>>(client.QueryOrderByHistory(userId, page, PageCount, where, orderby));
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }
    }
}
