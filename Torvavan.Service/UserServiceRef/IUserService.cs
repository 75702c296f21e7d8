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
