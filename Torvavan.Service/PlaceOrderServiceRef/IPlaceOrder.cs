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
