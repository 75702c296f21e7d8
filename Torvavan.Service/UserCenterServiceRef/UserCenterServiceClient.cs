namespace Torvavan.Service.UserCenterServiceRef {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UserCenterServiceClient : System.ServiceModel.ClientBase<Torvavan.Service.UserCenterServiceRef.IUserCenterService>, Torvavan.Service.UserCenterServiceRef.IUserCenterService {
        
        public UserCenterServiceClient() {
        }
        
        public UserCenterServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UserCenterServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UserCenterServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UserCenterServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string QueryOrderByCurrentDay(string userId, int page, int pageSize, string where, string orderby) {
            return base.Channel.QueryOrderByCurrentDay(userId, page, pageSize, where, orderby);
        }
        
        public System.Threading.Tasks.Task<string> QueryOrderByCurrentDayAsync(string userId, int page, int pageSize, string where, string orderby) {
            return base.Channel.QueryOrderByCurrentDayAsync(userId, page, pageSize, where, orderby);
        }
        
        public string QueryOrderByHistory(string userId, int page, int pageSize, string where, string orderby) {
            return base.Channel.QueryOrderByHistory(userId, page, pageSize, where, orderby);
        }
        
        public System.Threading.Tasks.Task<string> QueryOrderByHistoryAsync(string userId, int page, int pageSize, string where, string orderby) {
            return base.Channel.QueryOrderByHistoryAsync(userId, page, pageSize, where, orderby);
        }
        
        public string QueryCapitalFlow(string userId, string where, int page, int pageSize) {
            return base.Channel.QueryCapitalFlow(userId, where, page, pageSize);
        }
        
        public System.Threading.Tasks.Task<string> QueryCapitalFlowAsync(string userId, string where, int page, int pageSize) {
            return base.Channel.QueryCapitalFlowAsync(userId, where, page, pageSize);
        }
        
        public string QueryMyCustomer(string userId, string where, int page, int pageSize) {
            return base.Channel.QueryMyCustomer(userId, where, page, pageSize);
        }
        
        public System.Threading.Tasks.Task<string> QueryMyCustomerAsync(string userId, string where, int page, int pageSize) {
            return base.Channel.QueryMyCustomerAsync(userId, where, page, pageSize);
        }
    }
}
