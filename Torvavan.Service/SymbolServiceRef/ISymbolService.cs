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
