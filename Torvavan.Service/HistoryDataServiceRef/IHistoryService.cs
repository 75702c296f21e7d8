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
