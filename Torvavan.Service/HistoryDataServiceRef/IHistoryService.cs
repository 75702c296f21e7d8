namespace Torvavan.Service.HistoryDataServiceRef {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HistoryDataServiceRef.IHistoryService")]
    public interface IHistoryService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHistoryService/HistoryHandle", ReplyAction="http://tempuri.org/IHistoryService/HistoryHandleResponse")]
        ResponseMessage HistoryHandle(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHistoryService/HistoryHandle", ReplyAction="http://tempuri.org/IHistoryService/HistoryHandleResponse")]
        System.Threading.Tasks.Task<ResponseMessage> HistoryHandleAsync(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHistoryService/QueryYesterdayClosePrice", ReplyAction="http://tempuri.org/IHistoryService/QueryYesterdayClosePriceResponse")]
        decimal QueryYesterdayClosePrice(string symbolName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHistoryService/QueryYesterdayClosePrice", ReplyAction="http://tempuri.org/IHistoryService/QueryYesterdayClosePriceResponse")]
        System.Threading.Tasks.Task<decimal> QueryYesterdayClosePriceAsync(string symbolName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHistoryService/QueryTodayOpenPrice", ReplyAction="http://tempuri.org/IHistoryService/QueryTodayOpenPriceResponse")]
        decimal QueryTodayOpenPrice(string symbolName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHistoryService/QueryTodayOpenPrice", ReplyAction="http://tempuri.org/IHistoryService/QueryTodayOpenPriceResponse")]
        System.Threading.Tasks.Task<decimal> QueryTodayOpenPriceAsync(string symbolName);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Periodicity", Namespace="http://schemas.datacontract.org/2004/07/Torvavan.TradeEngine.BLL.HistoryData")]
    public enum Periodicity : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Secondly = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Minutely = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hourly = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Daily = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Weekly = 5,
    }
}


namespace Torvavan.Service.PlaceOrderServiceRef {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="PlaceOrderServiceRef.IPlaceOrder")]
    public interface IPlaceOrder {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPlaceOrder/order", ReplyAction="http://tempuri.org/IPlaceOrder/orderResponse")]
        string order(int userId, int accountId, int position, int amount, decimal originalRate, int symbolId, string cycleType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPlaceOrder/order", ReplyAction="http://tempuri.org/IPlaceOrder/orderResponse")]
        System.Threading.Tasks.Task<string> orderAsync(int userId, int accountId, int position, int amount, decimal originalRate, int symbolId, string cycleType);
    }
}


namespace Torvavan.Service.SymbolServiceRef {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SymbolServiceRef.ISymbolService")]
    public interface ISymbolService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISymbolService/QueryRiskGroupInc", ReplyAction="http://tempuri.org/ISymbolService/QueryRiskGroupIncResponse")]
        string QueryRiskGroupInc(string symbolId, int optionType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISymbolService/QueryRiskGroupInc", ReplyAction="http://tempuri.org/ISymbolService/QueryRiskGroupIncResponse")]
        System.Threading.Tasks.Task<string> QueryRiskGroupIncAsync(string symbolId, int optionType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISymbolService/QueryAllRiskGroupInc", ReplyAction="http://tempuri.org/ISymbolService/QueryAllRiskGroupIncResponse")]
        string QueryAllRiskGroupInc(string symbolId, string userType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISymbolService/QueryAllRiskGroupInc", ReplyAction="http://tempuri.org/ISymbolService/QueryAllRiskGroupIncResponse")]
        System.Threading.Tasks.Task<string> QueryAllRiskGroupIncAsync(string symbolId, string userType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISymbolService/QuerySymbols", ReplyAction="http://tempuri.org/ISymbolService/QuerySymbolsResponse")]
        string QuerySymbols();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISymbolService/QuerySymbols", ReplyAction="http://tempuri.org/ISymbolService/QuerySymbolsResponse")]
        System.Threading.Tasks.Task<string> QuerySymbolsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISymbolService/QueryEnableSymbols", ReplyAction="http://tempuri.org/ISymbolService/QueryEnableSymbolsResponse")]
        string QueryEnableSymbols();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISymbolService/QueryEnableSymbols", ReplyAction="http://tempuri.org/ISymbolService/QueryEnableSymbolsResponse")]
        System.Threading.Tasks.Task<string> QueryEnableSymbolsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISymbolService/QueryDisplaySymbols", ReplyAction="http://tempuri.org/ISymbolService/QueryDisplaySymbolsResponse")]
        string QueryDisplaySymbols();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISymbolService/QueryDisplaySymbols", ReplyAction="http://tempuri.org/ISymbolService/QueryDisplaySymbolsResponse")]
        System.Threading.Tasks.Task<string> QueryDisplaySymbolsAsync();
    }
}


namespace Torvavan.Service.UserCenterServiceRef {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="UserCenterServiceRef.IUserCenterService")]
    public interface IUserCenterService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserCenterService/QueryOrderByCurrentDay", ReplyAction="http://tempuri.org/IUserCenterService/QueryOrderByCurrentDayResponse")]
        string QueryOrderByCurrentDay(string userId, int page, int pageSize, string where, string orderby);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserCenterService/QueryOrderByCurrentDay", ReplyAction="http://tempuri.org/IUserCenterService/QueryOrderByCurrentDayResponse")]
        System.Threading.Tasks.Task<string> QueryOrderByCurrentDayAsync(string userId, int page, int pageSize, string where, string orderby);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserCenterService/QueryOrderByHistory", ReplyAction="http://tempuri.org/IUserCenterService/QueryOrderByHistoryResponse")]
        string QueryOrderByHistory(string userId, int page, int pageSize, string where, string orderby);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserCenterService/QueryOrderByHistory", ReplyAction="http://tempuri.org/IUserCenterService/QueryOrderByHistoryResponse")]
        System.Threading.Tasks.Task<string> QueryOrderByHistoryAsync(string userId, int page, int pageSize, string where, string orderby);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserCenterService/QueryCapitalFlow", ReplyAction="http://tempuri.org/IUserCenterService/QueryCapitalFlowResponse")]
        string QueryCapitalFlow(string userId, string where, int page, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserCenterService/QueryCapitalFlow", ReplyAction="http://tempuri.org/IUserCenterService/QueryCapitalFlowResponse")]
        System.Threading.Tasks.Task<string> QueryCapitalFlowAsync(string userId, string where, int page, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserCenterService/QueryMyCustomer", ReplyAction="http://tempuri.org/IUserCenterService/QueryMyCustomerResponse")]
        string QueryMyCustomer(string userId, string where, int page, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserCenterService/QueryMyCustomer", ReplyAction="http://tempuri.org/IUserCenterService/QueryMyCustomerResponse")]
        System.Threading.Tasks.Task<string> QueryMyCustomerAsync(string userId, string where, int page, int pageSize);
    }
}


namespace Torvavan.Service.UserServiceRef {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="UserServiceRef.INotify")]
    public interface INotify {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INotify/OnNotify", ReplyAction="http://tempuri.org/INotify/OnNotifyResponse")]
        bool OnNotify(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INotify/OnNotify", ReplyAction="http://tempuri.org/INotify/OnNotifyResponse")]
        System.Threading.Tasks.Task<bool> OnNotifyAsync(string userId);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="UserServiceRef.IUserService", CallbackContract=typeof(Torvavan.Service.UserServiceRef.IUserServiceCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IUserService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/login", ReplyAction="http://tempuri.org/IUserService/loginResponse")]
        string login(string name, string pwd, int device);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/login", ReplyAction="http://tempuri.org/IUserService/loginResponse")]
        System.Threading.Tasks.Task<string> loginAsync(string name, string pwd, int device);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/logout", ReplyAction="http://tempuri.org/IUserService/logoutResponse")]
        bool logout(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/logout", ReplyAction="http://tempuri.org/IUserService/logoutResponse")]
        System.Threading.Tasks.Task<bool> logoutAsync(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/modifyUserPwd", ReplyAction="http://tempuri.org/IUserService/modifyUserPwdResponse")]
        string modifyUserPwd(string userId, string oldPwd, string newPwd);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/modifyUserPwd", ReplyAction="http://tempuri.org/IUserService/modifyUserPwdResponse")]
        System.Threading.Tasks.Task<string> modifyUserPwdAsync(string userId, string oldPwd, string newPwd);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/registerUserBase", ReplyAction="http://tempuri.org/IUserService/registerUserBaseResponse")]
        string registerUserBase(string userName, string email, string phone, string qq, string pwd, string agentCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/registerUserBase", ReplyAction="http://tempuri.org/IUserService/registerUserBaseResponse")]
        System.Threading.Tasks.Task<string> registerUserBaseAsync(string userName, string email, string phone, string qq, string pwd, string agentCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/queryUseryAccount", ReplyAction="http://tempuri.org/IUserService/queryUseryAccountResponse")]
        string queryUseryAccount(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/queryUseryAccount", ReplyAction="http://tempuri.org/IUserService/queryUseryAccountResponse")]
        System.Threading.Tasks.Task<string> queryUseryAccountAsync(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/queryUserBankinfo", ReplyAction="http://tempuri.org/IUserService/queryUserBankinfoResponse")]
        string queryUserBankinfo(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/queryUserBankinfo", ReplyAction="http://tempuri.org/IUserService/queryUserBankinfoResponse")]
        System.Threading.Tasks.Task<string> queryUserBankinfoAsync(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/queryUseryType", ReplyAction="http://tempuri.org/IUserService/queryUseryTypeResponse")]
        string queryUseryType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/queryUseryType", ReplyAction="http://tempuri.org/IUserService/queryUseryTypeResponse")]
        System.Threading.Tasks.Task<string> queryUseryTypeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/QueryOpenAccountInfo", ReplyAction="http://tempuri.org/IUserService/QueryOpenAccountInfoResponse")]
        string QueryOpenAccountInfo(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/QueryOpenAccountInfo", ReplyAction="http://tempuri.org/IUserService/QueryOpenAccountInfoResponse")]
        System.Threading.Tasks.Task<string> QueryOpenAccountInfoAsync(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/QueryArticals", ReplyAction="http://tempuri.org/IUserService/QueryArticalsResponse")]
        string QueryArticals(string userId, int page, int pageSize, string where);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/QueryArticals", ReplyAction="http://tempuri.org/IUserService/QueryArticalsResponse")]
        System.Threading.Tasks.Task<string> QueryArticalsAsync(string userId, int page, int pageSize, string where);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/QueryNewArticals", ReplyAction="http://tempuri.org/IUserService/QueryNewArticalsResponse")]
        string QueryNewArticals(string userId, System.DateTime dt);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/QueryNewArticals", ReplyAction="http://tempuri.org/IUserService/QueryNewArticalsResponse")]
        System.Threading.Tasks.Task<string> QueryNewArticalsAsync(string userId, System.DateTime dt);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/QueryPayUrl", ReplyAction="http://tempuri.org/IUserService/QueryPayUrlResponse")]
        string QueryPayUrl(string userId, string amount, int paytype, string bankId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/QueryPayUrl", ReplyAction="http://tempuri.org/IUserService/QueryPayUrlResponse")]
        System.Threading.Tasks.Task<string> QueryPayUrlAsync(string userId, string amount, int paytype, string bankId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/QueryWithdrawURL", ReplyAction="http://tempuri.org/IUserService/QueryWithdrawURLResponse")]
        string QueryWithdrawURL(string userId, string password, string money);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/QueryWithdrawURL", ReplyAction="http://tempuri.org/IUserService/QueryWithdrawURLResponse")]
        System.Threading.Tasks.Task<string> QueryWithdrawURLAsync(string userId, string password, string money);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/QueryWithdraw", ReplyAction="http://tempuri.org/IUserService/QueryWithdrawResponse")]
        decimal QueryWithdraw(string id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/QueryWithdraw", ReplyAction="http://tempuri.org/IUserService/QueryWithdrawResponse")]
        System.Threading.Tasks.Task<decimal> QueryWithdrawAsync(string id);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IUserServiceCallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IUserService/ReceiveMessage")]
        void ReceiveMessage(string Message);
    }
}
