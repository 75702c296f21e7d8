namespace Torvavan.Service.PlaceOrderServiceRef {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class PlaceOrderClient : System.ServiceModel.ClientBase<Torvavan.Service.PlaceOrderServiceRef.IPlaceOrder>, Torvavan.Service.PlaceOrderServiceRef.IPlaceOrder {
        
        public PlaceOrderClient() {
        }
        
        public PlaceOrderClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PlaceOrderClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PlaceOrderClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PlaceOrderClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string order(int userId, int accountId, int position, int amount, decimal originalRate, int symbolId, string cycleType) {
            return base.Channel.order(userId, accountId, position, amount, originalRate, symbolId, cycleType);
        }
        
        public System.Threading.Tasks.Task<string> orderAsync(int userId, int accountId, int position, int amount, decimal originalRate, int symbolId, string cycleType) {
            return base.Channel.orderAsync(userId, accountId, position, amount, originalRate, symbolId, cycleType);
        }
    }
}
