namespace Torvavan.Service.SymbolServiceRef
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SymbolServiceClient : System.ServiceModel.ClientBase<ISymbolService>, ISymbolService
    {
        public SymbolServiceClient()
        {
        }
        
        public SymbolServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public SymbolServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public SymbolServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public SymbolServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public string QueryRiskGroupInc(string symbolId, int optionType)
        {
            return base.Channel.QueryRiskGroupInc(symbolId, optionType);
        }
        
        public System.Threading.Tasks.Task<string> QueryRiskGroupIncAsync(string symbolId, int optionType)
        {
            return base.Channel.QueryRiskGroupIncAsync(symbolId, optionType);
        }
        
        public string QueryAllRiskGroupInc(string symbolId, string userType)
        {
            return base.Channel.QueryAllRiskGroupInc(symbolId, userType);
        }
        
        public System.Threading.Tasks.Task<string> QueryAllRiskGroupIncAsync(string symbolId, string userType)
        {
            return base.Channel.QueryAllRiskGroupIncAsync(symbolId, userType);
        }
        
        public string QuerySymbols()
        {
            return base.Channel.QuerySymbols();
        }
        
        public System.Threading.Tasks.Task<string> QuerySymbolsAsync()
        {
            return base.Channel.QuerySymbolsAsync();
        }
        
        public string QueryEnableSymbols()
        {
            return base.Channel.QueryEnableSymbols();
        }
        
        public System.Threading.Tasks.Task<string> QueryEnableSymbolsAsync()
        {
            return base.Channel.QueryEnableSymbolsAsync();
        }
        
        public string QueryDisplaySymbols()
        {
            return base.Channel.QueryDisplaySymbols();
        }
        
        public System.Threading.Tasks.Task<string> QueryDisplaySymbolsAsync()
        {
            return base.Channel.QueryDisplaySymbolsAsync();
        }
    }
}
