/*
 * Contract for symbol queries: all, enabled and displayed symbol lists, risk group entries by
 * symbol ID and user type, plus closing the service.
 */
using Torvavan.Common;
using Torvavan.TradeEngine.Model;
using System.Collections.Generic;
using Torvavan.Models.DBModels;
using Torvavan.Models;

namespace Torvavan.Service
{
    public interface ISymbolService
    {
        ServiceResult<List<risk_group_inc>> QueryAllRiskGroupInc(string symbolId,string userType);
        ServiceResult<List<symbols>> QuerySymbols();
        ServiceResult<List<symbols>> QueryEnableSymbols();
        ServiceResult<List<symbols>> QueryDisplaySymbols();
        void CloseService();
    }
}
