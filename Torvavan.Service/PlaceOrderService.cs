/*
 * Thin wrapper over the PlaceOrder service client: it forwards order requests and converts replies
 * with ServiceResultParsing. Construction, closing and ordering each log exceptions instead of
 * throwing.
 */
using System;
using System.Text;
using Torvavan.Common;
using System.Reflection;
using System.ServiceModel;

namespace Torvavan.Service
{
    /// <summary>
    /// PlaceOrder数据服务
    /// </summary>
    public class PlaceOrderService : IPlaceOrderService
    {

        private PlaceOrderServiceRef.PlaceOrderClient orderClient;

        public PlaceOrderService()
        {
            try
            {
                // orderClient stays null if this fails. CloseService then does nothing, and
                // OrderTrade throws inside its try and returns null.
                orderClient = new PlaceOrderServiceRef.PlaceOrderClient();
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
                if (orderClient != null)
                {
                    orderClient.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 下单服务
        /// </summary>
        public ServiceResult<string> OrderTrade(int userID, int acountID, int position, int amount, decimal orginalRate, int symbolID, string CycleType)
        {
            try
            {
              // Arguments pass through unchanged and in the same order. A null return means the
              // call or the conversion threw.
              return  ServiceResultParsing.Convert<string>(orderClient.order(userID, acountID, position, amount, orginalRate, symbolID, CycleType));
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }
    }
}
