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
