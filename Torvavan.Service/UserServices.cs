/*
 * Wraps a duplex user-service proxy behind IUserServices. The constructor wraps this object in an
 * InstanceContext, so messages the server pushes arrive at ReceiveMessage. ReceiveMessage parses
 * each message into ServiceResult<object> and raises OnServiceFeedBack. Each request method
 * forwards its arguments to the client and usually parses the reply with
 * ServiceResultParsing.Convert. On any exception, each method logs through Logger.Error and
 * returns null, false or 0 instead of throwing. CloseService closes the channel and should be the
 * last call on an instance.
 */
using Torvavan.Common;
using Torvavan.Models;
using Torvavan.TradeEngine.Model;
using Torvavan.Service.UserServiceRef;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Reflection;
using Torvavan.Models.UserModels;

namespace Torvavan.Service
{
    public class UserServices : IUserServices, IUserServiceCallback
    {
        #region 全局变量
        /// <summary>
        /// Stays null if the constructor failed. Each request method then hits a
        /// NullReferenceException, which its catch logs before returning its fallback value.
        /// </summary>
        private UserServiceClient client;
        #endregion

        #region 构造函数 以及回调
        public UserServices()
        {
            try
            {
                // The callback context must exist before the client, because the duplex client is
                // bound to it. Callbacks are then delivered to this instance's ReceiveMessage.
                InstanceContext site = new InstanceContext(this);
                client = new UserServiceClient(site);
            }
            catch (Exception ex)
            {
                // Construction failures are swallowed, so a caller gets an object that looks
                // usable but cannot reach the service.
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Handlers receive both the generically parsed result and the raw text, so they can
        /// re-parse the text into a more specific ServiceResult type.
        /// </summary>
        public delegate void ServiceFeedBack(ServiceResult<object> msg, string json);

        public event ServiceFeedBack OnServiceFeedBack;

        public void ReceiveMessage(string Message)
        {
            try
            {
                ServiceResult<object> MsgObj = ServiceResultParsing.Convert<object>(Message);
                // With no subscriber, the message is still parsed and then dropped.
                if (OnServiceFeedBack != null)
                {
                    OnServiceFeedBack(MsgObj, Message);
                }
            }
            catch (Exception ex)
            {
                // Parse errors and exceptions thrown by handlers are logged here, so they never
                // propagate back into the callback channel.
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        #region 用户登陆、退出、开户信息

        /// <summary>
        /// 用户登陆
        /// </summary>
        public ServiceResult<user> Login(string Username, string psw)
        {
            try
            {
                return ServiceResultParsing.Convert<user>(client.login(Username, psw, 0));
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
            // Null signals a local or transport failure, as opposed to a result the server
            // returned, such as a failed login.
            return null;
        }

        public bool Logout(string UserID)
        {
            try
            {
                return client.logout(UserID);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
            // False covers both a refusal from the server and a caught exception, so callers
            // cannot tell the two apart.
            return false;
        }

        public ServiceResult<List<string>> QueryOpenAccountInfo(string userID)
        {
            try
            {
                return ServiceResultParsing.Convert<List<string>>(client.QueryOpenAccountInfo(userID));
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        public ServiceResult<accounts> queryUserAccountInfo(string userId)
        {
            try
            {
                return ServiceResultParsing.Convert<accounts>(client.queryUseryAccount(userId));
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
            // Like every parsed query here, returns null only when an exception was caught.
            return null;
        }
        #endregion

        #region 用户类型

        public ServiceResult<List<KeyValueEntity>> QueryUserType()
        {
            try
            {
                return ServiceResultParsing.Convert<List<KeyValueEntity>>(client.queryUseryType());
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        #endregion

        #region 修改密码

        public ServiceResult<user> ModifyPassword(string UserID, string oldpassword, string newpassword)
        {
            try
            {
                return ServiceResultParsing.Convert<user>(client.modifyUserPwd(UserID, oldpassword, newpassword));
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        #endregion

        #region 查询银行信息

        public ServiceResult<capitalaccount> queryUserBankInfo(string userID)
        {
            try
            {
                return ServiceResultParsing.Convert<capitalaccount>(client.queryUserBankinfo(userID));
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
            return null;
        }
        #endregion

        /// <summary>
        /// 关闭服务，断开连接
        /// </summary>
        public void CloseService()
        {
            try
            {
                // Guards against a constructor that failed and left the client null.
                if (client != null)
                {
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                // Errors while closing the channel, such as a faulted connection, are logged and
                // not rethrown.
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// 查询公告
        /// </summary>
        public ServiceResult<PagingEntity<view_artical>> QueryArticals(string userId, int page, int pageSize, string where)
        {
            try
            {
                // Page number, page size and the where text are passed through unchanged, with no
                // range or content check here.
                return ServiceResultParsing.Convert<PagingEntity<view_artical>>(client.QueryArticals(userId, page, pageSize, where));
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
            return null;
        }
        public decimal QueryWithdraw(string id)
        {
            try
            {
                return client.QueryWithdraw(id);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
            // A failure returns 0, which is indistinguishable from a real zero amount.
            return 0;
        }

        public String QueryPayUrl(string userId, string amount, int paytype, string bankId)
        {
            try
            {
                // Amount is forwarded as text; no parsing or validation happens on this side.
                return client.QueryPayUrl(userId, amount, paytype, bankId);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        /// <summary>
        /// 取款
        /// </summary>
        public string QueryWithdrawURL(string userId, string password, string money)
        {
            try
            {
                return client.QueryWithdrawURL(userId, password, money);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }

            // Null means the call threw; otherwise the service's string is returned as is,
            // unparsed.
            return null;
        }

    }
}
