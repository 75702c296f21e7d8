/*
 * Holds the signed-in user's profile, funds account, bank account, user-type list and notices, and
 * wraps the user service calls for login, password change, top-up and withdrawal. Login stores the
 * user and the user ID on ViewModelLocator, then starts two pool-thread tasks that fill the
 * account, bank and type data and the notices, so those property setters raise PropertyChanged
 * from pool threads. Later calls read the user ID from ViewModelLocator.Instance and so depend on
 * an earlier successful Login. Feedback from the user service is raised again as
 * OnServiceFeedBack, and CloseServices resets the data center and closes the four injected
 * services.
 */
using Torvavan.Common;
using Torvavan.Models.UserModels;
using Torvavan.Service;
using Torvavan.TradeEngine.Model;
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace Torvavan.ViewModel
{
    /// <summary>
    /// 用户登录,退出
    /// </summary>
    public class UserViewModel : ViewModelBase, IServiceFeedBack
    {
        #region [ Private Member ]

        /// <summary>
        /// 用户账户信息
        /// </summary>
        private user _User;
        /// <summary>
        /// 用户资金账户
        /// </summary>
        private accounts _UserAccount;
        /// <summary>
        /// 用户银行账户
        /// </summary>
        private capitalaccount _UserBankInfo;
        /// <summary>
        /// 用户类型
        /// </summary>
        private List<KeyValueEntity> _UserType;
        /// <summary>
        /// Paged notices for the user, filled by QueryArticals.
        /// </summary>
        private PagingEntity<view_artical> _artical;
        /// <summary>
        /// 用户服务
        /// </summary>
        private IUserServices iuserService;
        /// <summary>
        /// Init is called on it in the constructor and Reset in CloseServices; nothing else in this
        /// class uses it.
        /// </summary>
        private IDataCenter idataCenter;
        /// <summary>
        /// This field and the two below are kept only so that CloseServices can close them.
        /// </summary>
        IPlaceOrderService iPlaceOrderService;
        ISymbolService isymbolService;
        IUserCenterService iusercenterService;
        #endregion


        #region [ Properties ]

        public bool IsAgreement { get; set; }

        /// <summary>
        /// 用户账户信息
        /// </summary>
        public user User
        {
            get { return _User; }
            // Only Login and ModifyPassword assign User.
            private set
            {
                try
                {
                    _User = value;
                    RaisePropertyChanged("User");
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        /// <summary>
        /// 账户信息
        /// </summary>
        public accounts UserAccount
        {
            get { return _UserAccount; }
            private set
            {
                try
                {
                    _UserAccount = value;
                    RaisePropertyChanged("UserAccount");
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        /// <summary>
        /// 用户银行账户
        /// </summary>
        public capitalaccount UserBankInfo
        {
            get { return _UserBankInfo; }
            private set
            {
                try
                {
                    _UserBankInfo = value;
                    RaisePropertyChanged("UserBankInfo");
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        public List<KeyValueEntity> UserType
        {
            get
            {
                return _UserType;
            }
            set
            {
                try
                {
                    _UserType = value;
                    // Each assignment inserts a Key -1 entry at index 0 of the list that was
                    // passed in, so the caller's list is changed, and assigning the same list
                    // twice gives two such entries.
                    if (_UserType != null) { _UserType.Insert(0, new KeyValueEntity() { Key = -1, Value = "全部" }); }
                    RaisePropertyChanged("UserType");
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        /// <summary>
        /// 支付方式
        /// </summary>
        public List<KeyValueEntity> PayType
        {
            get
            {
                // A new single-entry list is built on every read.
                return new List<KeyValueEntity>() { new KeyValueEntity() { Key = 1, Value = "微信支付" } };
            }
        }

        /// <summary>
        /// 支持银行
        /// </summary>
        public List<KeyValueEntity> BankList
        {
            get
            {
                return new List<KeyValueEntity>() {
                new KeyValueEntity(){ Key =3 ,Value="招商银行"},
                new KeyValueEntity(){ Key =9,Value="工商银行"},
                new KeyValueEntity(){ Key =4,Value="建设银行"},
                new KeyValueEntity(){ Key =33,Value="兴业银行"},
                new KeyValueEntity(){ Key =67,Value="交通银行"},
                new KeyValueEntity(){ Key =74,Value="光大银行"},
                new KeyValueEntity(){ Key =14,Value="平安银行"},
                new KeyValueEntity(){ Key =69,Value="浦发银行"},
                new KeyValueEntity(){ Key =83,Value="渤海银行"},
                };
            }
        }

        /// <summary>
        /// 可提现金额
        /// </summary>
        public decimal Withdraw
        {
            get
            {
                // Each read calls the service synchronously through QueryWithdraw with no caching,
                // and a failure reads as 0.
                return QueryWithdraw();
            }
            set
            {
            }
        }

        /// <summary>
        /// 我的通知
        /// </summary>
        public PagingEntity<view_artical> Articals
        {
            get
            {
                return _artical;
            }
            set
            {
                try
                {
                    _artical = value;
                    RaisePropertyChanged("Articals");
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }
        #endregion

        #region [ Ctor ]

        public UserViewModel(IUserServices iuserService, IDataCenter iDatacenter, IPlaceOrderService iPlaceOrderService, ISymbolService isymbolService, IUserCenterService iusercenterService)
        {
            try
            {
                this.iuserService = iuserService;
                this.idataCenter = iDatacenter;
                // Init runs on the data center once, when this view model is constructed.
                this.idataCenter.Init();
                this.iPlaceOrderService = iPlaceOrderService;
                this.isymbolService = isymbolService;
                this.iusercenterService = iusercenterService;
                ((UserServices)iuserService).OnServiceFeedBack += IuserService_OnServiceFeedBack;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        #region [ Events ]

        public event EventHandler OnServiceFeedBack;

        /// <summary>
        /// Reached only through the subscription made in the constructor, which casts the injected
        /// service to UserServices. With any other implementation the cast throws, the
        /// constructor's catch logs it, and no feedback arrives.
        /// </summary>
        private void IuserService_OnServiceFeedBack(ServiceResult<object> msg, string json)
        {
            try
            {
                if (OnServiceFeedBack != null)
                {
                    OnServiceFeedBack(this, new ServiceFeedBackEventArgs(msg, json));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 停止服务
        /// </summary>
        public void CloseServices()
        {
            try
            {
                // The data center is reset before the services are closed. An exception in any of
                // these calls is logged and skips the calls after it.
                idataCenter.Reset();
                iPlaceOrderService.CloseService();
                isymbolService.CloseService();
                iusercenterService.CloseService();
                iuserService.CloseService();
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        #endregion

        /// <summary>
        /// 登录事件
        /// </summary>
        public delegate void OnLogin(ServiceResult<user> result);

        /// <summary>
        /// Raised on every Login call, whether it succeeds or fails. It carries the service result,
        /// which may be null, or after an exception a result with Code -100.
        /// </summary>
        public event OnLogin OnLoginEvent;

        #region [ Methods ]

        public void Login(string Name, string Pwd)
        {
            try
            {
                ServiceResult<user> result = iuserService.Login(Name, Pwd);
                // Only a non-null, successful result stores the user; otherwise the fields stay as
                // they were and subscribers get the result unchanged.
                if (result != null && result.Success)
                {
                    // Both UserID and User are set before the tasks start, because
                    // QueryUserAccount and QueryArticals read the ID from the locator and
                    // QueryUserInfo reads UserVM.User.
                    ViewModelLocator.Instance.UserID = Convert.ToString(result.Data.userID);
                    User = result.Data;
                    // The two tasks run independently and are not awaited, so OnLoginEvent can
                    // fire before the account data or notices arrive.
                    Task.Factory.StartNew(() =>
                    {
                        QueryUserInfo();
                    });

                    Task.Factory.StartNew(() =>
                    {
                        QueryArticals();
                    });
                }
                if (OnLoginEvent != null) { OnLoginEvent(result); }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                if (OnLoginEvent != null) { OnLoginEvent(new ServiceResult<user>() { Code = -100, Msg = "系统异常，请稍后再试！" }); }
            }
        }

        public void QueryUserInfo()
        {
            try
            {
                // QueryUserAccount has no catch of its own, so an exception there also skips the
                // bank and type queries below.
                QueryUserAccount();
                // The user is read through UserVM on the locator, not through this instance's User
                // field.
                ServiceResult<capitalaccount> resultBank = iuserService.queryUserBankInfo(ViewModelLocator.Instance.UserVM.User.userID.ToString());
                if (resultBank.Success)
                {
                    UserBankInfo = resultBank.Data;
                }
                ServiceResult<List<KeyValueEntity>> resultType = iuserService.QueryUserType();
                if (resultType.Success)
                {
                    UserType = resultType.Data;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Failures propagate to the caller. When this is called from QueryUserInfo, that method's
        /// catch logs them.
        /// </summary>
        public void QueryUserAccount()
        {
            ServiceResult<accounts> resultAccount = iuserService.queryUserAccountInfo(ViewModelLocator.Instance.UserID);
            if (resultAccount.Success)
            {
                UserAccount = resultAccount.Data;
            }
        }
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="oldpassword"></param>
        /// <param name="newpassword"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ModifyPassword(string oldpassword, string newpassword, ref string msg)
        {
            try
            {
                // msg is written only on failure: the service's Msg when Success is false, or a
                // fixed message after an exception. On success msg keeps the caller's value and
                // User is replaced by the returned data.
                ServiceResult<user> result = iuserService.ModifyPassword(User.userID.ToString(), oldpassword, newpassword);
                if (result.Success)
                {
                    User = result.Data;
                }
                else
                {
                    msg = result.Msg;
                }

                return result.Success;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            msg = "操作异常，请稍后再试！";
            return false;
        }

        /// <summary>
        /// 查询
        /// </summary>
        public void QueryArticals()
        {
            try
            {
                ServiceResult<PagingEntity<view_artical>> result = iuserService.QueryArticals(ViewModelLocator.Instance.UserID, 1, 1000, String.Format("where userid = {0}", ViewModelLocator.Instance.UserID));
                // A null or failed result leaves Articals as it was.
                if (result != null)
                {
                    if (result.Success)
                    {
                        Articals = result.Data;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 查询充值URL
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="paytype"></param>
        /// <param name="bankId"></param>
        /// <returns></returns>
        public string QueryPayUrl(string amount, int paytype, string bankId)
        {
            try
            {
                // The service's string is returned unchanged; after an exception this returns
                // null.
                return iuserService.QueryPayUrl(ViewModelLocator.Instance.UserID, amount, paytype, bankId);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        /// <summary>
        /// 查询提现URL
        /// </summary>
        /// <param name="password"></param>
        /// <param name="money"></param>
        /// <returns></returns>
        public string QueryWithdrawURL(string password, string money)
        {
            try
            {
                return iuserService.QueryWithdrawURL(ViewModelLocator.Instance.UserID, password, money);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        /// <summary>
        /// 查询提现额度
        /// </summary>
        /// <returns></returns>
        public decimal QueryWithdraw()
        {
            try
            {
                // An exception gives 0.0M, the same value a zero amount from the service would
                // give.
                return iuserService.QueryWithdraw(ViewModelLocator.Instance.UserID);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return 0.0M;
        }

        #endregion
    }
}
