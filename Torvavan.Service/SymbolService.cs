/*
 * Wraps the symbol service client for symbol lists and risk groups. Each reply is turned into a
 * ServiceResult of the matching list type by ServiceResultParsing.Convert. Every method catches
 * and logs exceptions, and the query methods then return null; this includes the case where the
 * client could not be created.
 */
using Torvavan.Common;
using Torvavan.Models.DBModels;
using Torvavan.TradeEngine.Model;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace Torvavan.Service
{
    public class SymbolService : ISymbolService
    {
        private SymbolServiceRef.SymbolServiceClient client;

        /// <summary>
        /// 构造Model Service 服务
        /// </summary>
        public SymbolService()
        {
            try
            {
                // Left null on failure, so each query throws inside its try and returns null.
                client = new SymbolServiceRef.SymbolServiceClient();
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
                    // The null check covers a failed constructor; errors from Close itself are
                    // logged, not thrown.
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 查询风险组
        /// </summary>
        public ServiceResult<List<risk_group_inc>> QueryAllRiskGroupInc(string symbolId, string userType)
        {
            try
            {
               // Both arguments are forwarded exactly as given, with no checks here.
               return ServiceResultParsing.Convert<List<risk_group_inc>>(client.QueryAllRiskGroupInc(symbolId, userType));
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        /// <summary>
        /// The three symbol queries differ only in the service operation they call, and the service
        /// decides which symbols each one returns.
        /// </summary>
        public ServiceResult<List<symbols>> QueryDisplaySymbols()
        {
            try
            {
                return ServiceResultParsing.Convert<List<symbols>>(client.QueryDisplaySymbols());
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

            return null;
        }

        public  ServiceResult<List< symbols>> QueryEnableSymbols()
        {
            try
            {
                return ServiceResultParsing.Convert<List<symbols>>(client.QueryEnableSymbols());
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

            return null;
        }

        public ServiceResult<List<symbols>> QuerySymbols()
        {
            try
            {
                return ServiceResultParsing.Convert<List<symbols>>(client.QuerySymbols());
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

            return null;
        }
    }
}
