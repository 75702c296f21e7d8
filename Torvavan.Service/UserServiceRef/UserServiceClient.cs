namespace Torvavan.Service.UserServiceRef {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UserServiceClient : System.ServiceModel.DuplexClientBase<Torvavan.Service.UserServiceRef.IUserService>, Torvavan.Service.UserServiceRef.IUserService {
        
        public UserServiceClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }
        
        public UserServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }
        
        public UserServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public UserServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public UserServiceClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        public string login(string name, string pwd, int device) {
            return base.Channel.login(name, pwd, device);
        }
        
        public System.Threading.Tasks.Task<string> loginAsync(string name, string pwd, int device) {
            return base.Channel.loginAsync(name, pwd, device);
        }
        
        public bool logout(string userId) {
            return base.Channel.logout(userId);
        }
        
        public System.Threading.Tasks.Task<bool> logoutAsync(string userId) {
            return base.Channel.logoutAsync(userId);
        }
        
        public string modifyUserPwd(string userId, string oldPwd, string newPwd) {
            return base.Channel.modifyUserPwd(userId, oldPwd, newPwd);
        }
        
        public System.Threading.Tasks.Task<string> modifyUserPwdAsync(string userId, string oldPwd, string newPwd) {
            return base.Channel.modifyUserPwdAsync(userId, oldPwd, newPwd);
        }
        
        public string registerUserBase(string userName, string email, string phone, string qq, string pwd, string agentCode) {
            return base.Channel.registerUserBase(userName, email, phone, qq, pwd, agentCode);
        }
        
        public System.Threading.Tasks.Task<string> registerUserBaseAsync(string userName, string email, string phone, string qq, string pwd, string agentCode) {
            return base.Channel.registerUserBaseAsync(userName, email, phone, qq, pwd, agentCode);
        }
        
        public string queryUseryAccount(string userId) {
            return base.Channel.queryUseryAccount(userId);
        }
        
        public System.Threading.Tasks.Task<string> queryUseryAccountAsync(string userId) {
            return base.Channel.queryUseryAccountAsync(userId);
        }
        
        public string queryUserBankinfo(string userId) {
            return base.Channel.queryUserBankinfo(userId);
        }
        
        public System.Threading.Tasks.Task<string> queryUserBankinfoAsync(string userId) {
            return base.Channel.queryUserBankinfoAsync(userId);
        }
        
        public string queryUseryType() {
            return base.Channel.queryUseryType();
        }
        
        public System.Threading.Tasks.Task<string> queryUseryTypeAsync() {
            return base.Channel.queryUseryTypeAsync();
        }
        
        public string QueryOpenAccountInfo(string userId) {
            return base.Channel.QueryOpenAccountInfo(userId);
        }
        
        public System.Threading.Tasks.Task<string> QueryOpenAccountInfoAsync(string userId) {
            return base.Channel.QueryOpenAccountInfoAsync(userId);
        }
        
        public string QueryArticals(string userId, int page, int pageSize, string where) {
            return base.Channel.QueryArticals(userId, page, pageSize, where);
        }
        
        public System.Threading.Tasks.Task<string> QueryArticalsAsync(string userId, int page, int pageSize, string where) {
            return base.Channel.QueryArticalsAsync(userId, page, pageSize, where);
        }
        
        public string QueryNewArticals(string userId, System.DateTime dt) {
            return base.Channel.QueryNewArticals(userId, dt);
        }
        
        public System.Threading.Tasks.Task<string> QueryNewArticalsAsync(string userId, System.DateTime dt) {
            return base.Channel.QueryNewArticalsAsync(userId, dt);
        }
        
        public string QueryPayUrl(string userId, string amount, int paytype, string bankId) {
            return base.Channel.QueryPayUrl(userId, amount, paytype, bankId);
        }
        
        public System.Threading.Tasks.Task<string> QueryPayUrlAsync(string userId, string amount, int paytype, string bankId) {
            return base.Channel.QueryPayUrlAsync(userId, amount, paytype, bankId);
        }
        
        public string QueryWithdrawURL(string userId, string password, string money) {
            return base.Channel.QueryWithdrawURL(userId, password, money);
        }
        
        public System.Threading.Tasks.Task<string> QueryWithdrawURLAsync(string userId, string password, string money) {
            return base.Channel.QueryWithdrawURLAsync(userId, password, money);
        }
        
        public decimal QueryWithdraw(string id) {
            return base.Channel.QueryWithdraw(id);
        }
        
        public System.Threading.Tasks.Task<decimal> QueryWithdrawAsync(string id) {
            return base.Channel.QueryWithdrawAsync(id);
        }
    }
}
