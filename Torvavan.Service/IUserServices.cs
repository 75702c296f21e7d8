/*
 * Contract for user operations: login, logout and password change, account and bank details, user
 * types, paged articles, payment and withdrawal URLs, a withdrawal amount by ID, and closing the
 * service.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Torvavan.Common;
using Torvavan.Models.UserModels;
using Torvavan.TradeEngine.Model;

namespace Torvavan.Service
{
    public interface IUserServices
    {
        ServiceResult<user> Login(string Username, string psw);
        /// <summary>
        /// Logout reports its outcome as a plain bool rather than a ServiceResult.
        /// </summary>
        bool Logout(string UserID);
        ServiceResult<user> ModifyPassword(string UserID, string oldpassword, string newpassword);
        ServiceResult<accounts> queryUserAccountInfo(string userId);
        ServiceResult<capitalaccount> queryUserBankInfo(string userID);
        ServiceResult<List<KeyValueEntity>> QueryUserType();
        void CloseService();
        ServiceResult<PagingEntity<view_artical>> QueryArticals(string userId, int page, int pageSize, string where);
        string QueryPayUrl(string userId, string amount, int paytype, string bankId);
        string QueryWithdrawURL(string userId, string password, string money);
        decimal QueryWithdraw(string id);
    }
}
