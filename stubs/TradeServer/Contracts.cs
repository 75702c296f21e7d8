// Stands in for the trading back end's service contracts: the server side of the client's
// Torvavan.Service/*Ref contracts (same names, namespaces, actions and parameter names),
// synchronous operations only.
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace TradeServer
{
    [ServiceContract]
    public interface IHistoryService
    {
        [OperationContract] ResponseMessage HistoryHandle(RequestMessage request);
        [OperationContract] decimal QueryYesterdayClosePrice(string symbolName);
        [OperationContract] decimal QueryTodayOpenPrice(string symbolName);
    }

    [ServiceContract]
    public interface IPlaceOrder
    {
        [OperationContract] string order(int userId, int accountId, int position, int amount, decimal originalRate, int symbolId, string cycleType);
    }

    [ServiceContract]
    public interface ISymbolService
    {
        [OperationContract] string QueryRiskGroupInc(string symbolId, int optionType);
        [OperationContract] string QueryAllRiskGroupInc(string symbolId, string userType);
        [OperationContract] string QuerySymbols();
        [OperationContract] string QueryEnableSymbols();
        [OperationContract] string QueryDisplaySymbols();
    }

    [ServiceContract]
    public interface IUserCenterService
    {
        [OperationContract] string QueryOrderByCurrentDay(string userId, int page, int pageSize, string where, string orderby);
        [OperationContract] string QueryOrderByHistory(string userId, int page, int pageSize, string where, string orderby);
        [OperationContract] string QueryCapitalFlow(string userId, string where, int page, int pageSize);
        [OperationContract] string QueryMyCustomer(string userId, string where, int page, int pageSize);
    }

    [ServiceContract(CallbackContract = typeof(IUserServiceCallback), SessionMode = SessionMode.Required)]
    public interface IUserService
    {
        [OperationContract] string login(string name, string pwd, int device);
        [OperationContract] bool logout(string userId);
        [OperationContract] string modifyUserPwd(string userId, string oldPwd, string newPwd);
        [OperationContract] string registerUserBase(string userName, string email, string phone, string qq, string pwd, string agentCode);
        [OperationContract] string queryUseryAccount(string userId);
        [OperationContract] string queryUserBankinfo(string userId);
        [OperationContract] string queryUseryType();
        [OperationContract] string QueryOpenAccountInfo(string userId);
        [OperationContract] string QueryArticals(string userId, int page, int pageSize, string where);
        [OperationContract] string QueryNewArticals(string userId, DateTime dt);
        [OperationContract] string QueryPayUrl(string userId, string amount, int paytype, string bankId);
        [OperationContract] string QueryWithdrawURL(string userId, string password, string money);
        [OperationContract] decimal QueryWithdraw(string id);
    }

    public interface IUserServiceCallback
    {
        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/IUserService/ReceiveMessage")]
        void ReceiveMessage(string Message);
    }

    static class Ns { public const string History = "http://schemas.datacontract.org/2004/07/Torvavan.TradeEngine.BLL.HistoryData"; }

    [DataContract(Namespace = Ns.History), KnownType(typeof(HistoryRequest))]
    public class RequestMessage { }

    [DataContract(Namespace = Ns.History), KnownType(typeof(HistoryResponse))]
    public class ResponseMessage { }

    [DataContract(Namespace = Ns.History)]
    public class HistoryRequest : RequestMessage { [DataMember] public HistoryParameters Selection; }

    [DataContract(Namespace = Ns.History)]
    public class HistoryResponse : ResponseMessage { [DataMember] public Bar[] Bars; [DataMember] public string ID; }

    [DataContract(Namespace = Ns.History)]
    public class HistoryParameters
    {
        [DataMember] public string Id;
        [DataMember] public SymbolItem Symbol;
        [DataMember] public int Interval;
        [DataMember] public int BarsCount;
        [DataMember] public Periodicity Periodicity;
    }

    [DataContract(Namespace = Ns.History)]
    public class SymbolItem { [DataMember] public string Symbol; }

    [DataContract(Namespace = Ns.History)]
    public class Bar
    {
        [DataMember] public DateTime Date;
        [DataMember] public double Open;
        [DataMember] public double High;
        [DataMember] public double Low;
        [DataMember] public double Close;
    }

    [DataContract(Namespace = Ns.History)]
    public enum Periodicity
    {
        [EnumMember] Secondly = 1,
        [EnumMember] Minutely = 2,
        [EnumMember] Hourly = 3,
        [EnumMember] Daily = 4,
        [EnumMember] Weekly = 5,
    }
}
