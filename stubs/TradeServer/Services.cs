// Stands in for the trading back end's services: history, symbols, order placing and settling,
// the user centre's paged queries and the (duplex) user service. Payment and withdrawal are a
// billing stand-in that answers unpaid: no URL, so the client reports them as unavailable.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;

namespace TradeServer
{
    static class Guard
    {
        public static string Try(Func<string> body)
        {
            try { return body(); }
            catch (Exception ex) { Console.WriteLine(ex.Message); return Result.Fail(ex.Message, -1); }
        }
        public static string Dir(string orderby) => string.Equals(orderby?.Trim(), "asc", StringComparison.OrdinalIgnoreCase) ? "ASC" : "DESC";
    }

    /// <summary>Callback channels of logged-in users, for pushing messages to them.</summary>
    static class Sessions
    {
        static readonly ConcurrentDictionary<int, IUserServiceCallback> byUser = new ConcurrentDictionary<int, IUserServiceCallback>();
        public static void Add(int userId, IUserServiceCallback cb) => byUser[userId] = cb;
        public static void Remove(int userId) => byUser.TryRemove(userId, out _);
        public static void Push(int userId, string json)
        {
            if (!byUser.TryGetValue(userId, out var cb)) return;
            Task.Run(() =>
            {
                try { cb.ReceiveMessage(json); }
                catch (Exception ex) { Console.WriteLine("push to user " + userId + " dropped: " + ex.Message.Split('\n')[0]); ((ICollection<KeyValuePair<int, IUserServiceCallback>>)byUser).Remove(new KeyValuePair<int, IUserServiceCallback>(userId, cb)); }
            });
        }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class HistoryService : IHistoryService
    {
        public ResponseMessage HistoryHandle(RequestMessage request)
        {
            var sel = (request as HistoryRequest)?.Selection;
            if (sel == null) return new HistoryResponse { Bars = new Bar[0] };
            return new HistoryResponse { ID = sel.Id, Bars = Prices.Bars(sel.Symbol?.Symbol, sel.Periodicity, sel.Interval, sel.BarsCount, DateTime.Now) };
        }

        // Yesterday's daily bar closes, and today's opens, at today's midnight.
        public decimal QueryYesterdayClosePrice(string symbolName) => Prices.Known(symbolName) ? (decimal)Prices.At(symbolName, DateTime.Today) : 0;
        public decimal QueryTodayOpenPrice(string symbolName) => Prices.Known(symbolName) ? (decimal)Prices.At(symbolName, DateTime.Today) : 0;
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class SymbolService : ISymbolService
    {
        // The optionType appSetting's minutes to the risk groups' optionType.
        static readonly Dictionary<int, string> Cycles = new Dictionary<int, string> { { 1, "60S" }, { 3, "180S" }, { 5, "300S" }, { 15, "15M" }, { 30, "30M" }, { 60, "1H" }, { 240, "4H" }, { 1440, "1D" } };

        public string QueryRiskGroupInc(string symbolId, int optionType) => Guard.Try(() =>
            Result.Ok(Db.Rows("SELECT * FROM risk_group_inc WHERE symbolID = @s AND optionType = @o ORDER BY riskGroupIncID",
                "@s", symbolId, "@o", Cycles.TryGetValue(optionType, out var o) ? o : optionType.ToString())));

        public string QueryAllRiskGroupInc(string symbolId, string userType) => Guard.Try(() =>
            Result.Ok(Db.Rows("SELECT * FROM risk_group_inc WHERE symbolID = @s AND type = @t ORDER BY riskGroupIncID", "@s", symbolId, "@t", userType)));

        public string QuerySymbols() => Symbols("1 = 1");
        public string QueryEnableSymbols() => Symbols("enable = 0");
        public string QueryDisplaySymbols() => Symbols("isDisplay = 1");

        static string Symbols(string filter) => Guard.Try(() =>
        {
            var now = DateTime.Now;
            var rows = Db.Rows("SELECT * FROM symbols WHERE " + filter + " ORDER BY listorder, symbolID");
            foreach (var r in rows) { r["currentPrice"] = (float)Prices.At((string)r["symbolName"], now); r["curretTime"] = now; }
            return Result.Ok(rows);
        });
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class PlaceOrderService : IPlaceOrder
    {
        public string order(int userId, int accountId, int position, int amount, decimal originalRate, int symbolId, string cycleType) =>
            Guard.Try(() => Orders.Place(userId, accountId, position, amount, originalRate, symbolId, cycleType));
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class UserCenterService : IUserCenterService
    {
        // Today's orders: opened today or still open.
        public string QueryOrderByCurrentDay(string userId, int page, int pageSize, string where, string orderby) => Guard.Try(() =>
            Result.Page("SELECT * FROM view_orderlist WHERE openTime >= CURDATE() OR status = 'open'", where, "openTime " + Guard.Dir(orderby) + ", binaryOrderID " + Guard.Dir(orderby), page, pageSize));

        public string QueryOrderByHistory(string userId, int page, int pageSize, string where, string orderby) => Guard.Try(() =>
            Result.Page("SELECT * FROM view_orderlist", where, "openTime " + Guard.Dir(orderby) + ", binaryOrderID " + Guard.Dir(orderby), page, pageSize));

        public string QueryCapitalFlow(string userId, string where, int page, int pageSize) => Guard.Try(() =>
            Result.Page("SELECT * FROM view_capital_flow", where, "changeTime DESC, id DESC", page, pageSize));

        public string QueryMyCustomer(string userId, string where, int page, int pageSize) => Guard.Try(() =>
            Result.Page("SELECT * FROM view_mycustomer", where, "regTime DESC, userid DESC", page, pageSize));
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class UserService : IUserService
    {
        static Dictionary<string, object> NoPassword(Dictionary<string, object> row) { if (row != null) row["password"] = null; return row; }

        public string login(string name, string pwd, int device) => Guard.Try(() =>
        {
            var u = NoPassword(Db.Row("SELECT * FROM `user` WHERE loginName = @n AND password = SHA2(@p, 256)", "@n", name, "@p", pwd ?? ""));
            if (u == null) return Result.Fail("账号或密码错误！", -1);
            Sessions.Add(Convert.ToInt32(u["userID"]), OperationContext.Current.GetCallbackChannel<IUserServiceCallback>());
            return Result.Ok(u, "登录成功");
        });

        public bool logout(string userId)
        {
            if (!int.TryParse(userId, out var id)) return false;
            Sessions.Remove(id);
            return true;
        }

        public string modifyUserPwd(string userId, string oldPwd, string newPwd) => Guard.Try(() =>
        {
            if (string.IsNullOrEmpty(newPwd)) return Result.Fail("新密码不能为空！", -1);
            if (Db.Exec("UPDATE `user` SET password = SHA2(@new, 256), lastModifyTime = NOW() WHERE userID = @u AND password = SHA2(@old, 256)",
                    "@new", newPwd, "@u", userId, "@old", oldPwd ?? "") == 0)
                return Result.Fail("原密码错误！", -1);
            return Result.Ok(NoPassword(Db.Row("SELECT * FROM `user` WHERE userID = @u", "@u", userId)), "密码修改成功");
        });

        public string registerUserBase(string userName, string email, string phone, string qq, string pwd, string agentCode) =>
            Result.Fail("此服务不提供注册，请使用注册页面。", -1);

        public string queryUseryAccount(string userId) => One("SELECT * FROM accounts WHERE userID = @u ORDER BY accountID LIMIT 1", userId, "没有交易账户");
        public string queryUserBankinfo(string userId) => One("SELECT * FROM capitalaccount WHERE userID = @u ORDER BY id LIMIT 1", userId, "没有银行信息");

        static string One(string sql, string userId, string none) => Guard.Try(() =>
        {
            var row = Db.Row(sql, "@u", userId);
            if (row == null) return Result.Fail(none, -1);
            if (row.ContainsKey("password")) row["password"] = null;
            return Result.Ok(row);
        });

        public string queryUseryType() => Guard.Try(() => Result.Ok(Db.Rows("SELECT `Key`, `Value` FROM user_type ORDER BY `Key`")));

        // The numbers of the user's trading accounts.
        public string QueryOpenAccountInfo(string userId) => Guard.Try(() =>
            Result.Ok(Db.Rows("SELECT accountNumber FROM accounts WHERE userID = @u ORDER BY accountID", "@u", userId).Select(r => (string)r["accountNumber"]).ToList()));

        public string QueryArticals(string userId, int page, int pageSize, string where) => Guard.Try(() =>
            Result.Page("SELECT * FROM view_artical", where, "creatTime DESC, articalID DESC", page, pageSize));

        public string QueryNewArticals(string userId, DateTime dt) => Guard.Try(() =>
            Result.Ok(Db.Rows("SELECT * FROM view_artical WHERE userID = @u AND creatTime > @d ORDER BY creatTime DESC", "@u", userId, "@d", dt)));

        // Billing stand-in: no payment or withdrawal provider here, so no URL (the client shows that
        // the link could not be made).
        public string QueryPayUrl(string userId, string amount, int paytype, string bankId) => "";
        public string QueryWithdrawURL(string userId, string password, string money) => "";

        // The withdrawable amount: the balance of the user's account.
        public decimal QueryWithdraw(string id)
        {
            try { return Convert.ToDecimal(Db.Scalar("SELECT balance FROM accounts WHERE userID = @u ORDER BY accountID LIMIT 1", "@u", id) ?? 0m); }
            catch (Exception ex) { Console.WriteLine(ex.Message); return 0; }
        }
    }

    /// <summary>Placing orders (amount moves from the balance) and settling them when their cycle ends.</summary>
    static class Orders
    {
        static int CycleSeconds(string cycle)
        {
            if (string.IsNullOrEmpty(cycle) || !int.TryParse(cycle.Substring(0, cycle.Length - 1), out var n)) return 0;
            switch (char.ToUpperInvariant(cycle[cycle.Length - 1])) { case 'S': return n; case 'M': return n * 60; case 'H': return n * 3600; case 'D': return n * 86400; }
            return 0;
        }

        public static string Place(int userId, int accountId, int position, int amount, decimal originalRate, int symbolId, string cycleType)
        {
            string pos = position == 1 ? "call" : position == -1 ? "put" : null;
            if (pos == null) return Result.Fail("买卖方向错误。", -1);
            var sym = Db.Row("SELECT enable FROM symbols WHERE symbolID = @s", "@s", symbolId);
            if (sym == null || Convert.ToInt32(sym["enable"]) != 0) return Result.Fail("该商品不可交易。", -1);
            int secs = CycleSeconds(cycleType);
            var rg = Db.Row("SELECT r.payout, r.minPos, r.maxPos FROM risk_group_inc r JOIN `user` u ON u.type = r.type AND u.userID = @u WHERE r.symbolID = @s AND r.optionType = @o",
                "@u", userId, "@s", symbolId, "@o", cycleType ?? "");
            if (rg == null || secs <= 0) return Result.Fail("该周期不可交易。", -1);
            if (amount < Convert.ToSingle(rg["minPos"]) || amount > Convert.ToSingle(rg["maxPos"]))
                return Result.Fail(string.Format("下单金额须在 {0} 至 {1} 之间。", rg["minPos"], rg["maxPos"]), -1);
            if (originalRate <= 0) return Result.Fail("商品价格异常，不可交易。", -1);
            var now = new DateTime(DateTime.Now.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond);
            var res = Db.Tx((c, tx) =>
            {
                var bal = Db.Scalar(c, tx, "SELECT balance FROM accounts WHERE accountID = @a AND userID = @u AND enable = 1 FOR UPDATE", "@a", accountId, "@u", userId);
                if (bal == null) return Tuple.Create(0L, "账户不存在。");
                if (amount > Convert.ToDecimal(bal)) return Tuple.Create(0L, "余额不足。");
                Db.Exec(c, tx, "UPDATE accounts SET preBalance = balance, balance = balance - @m, lastModityTime = @t WHERE accountID = @a", "@m", amount, "@t", now, "@a", accountId);
                Db.Exec(c, tx, "INSERT INTO binary_orders (accountID, openTime, originalRate, currentRate, position, amount, status, currentTime, payout, userID, symbolID, optionType) " +
                    "VALUES (@a, @t, @r, @r, @p, @m, 'open', @e, @pay, @u, @s, @o)", "@a", accountId, "@t", now, "@r", originalRate, "@p", pos, "@m", amount,
                    "@e", now.AddSeconds(secs), "@pay", Convert.ToDecimal(rg["payout"]), "@u", userId, "@s", symbolId, "@o", cycleType);
                long id = Convert.ToInt64(Db.Scalar(c, tx, "SELECT LAST_INSERT_ID()"));
                Db.Exec(c, tx, "INSERT INTO capital_flow (userID, preBalance, amount, externalID, type, changeTime) VALUES (@u, @b, @m, @x, 3, UNIX_TIMESTAMP(@t))",
                    "@u", userId, "@b", bal, "@m", -amount, "@x", id.ToString(), "@t", now);
                return Tuple.Create(id, (string)null);
            });
            if (res.Item1 == 0) return Result.Fail(res.Item2, -1);
            Sessions.Push(userId, Result.Ok(Db.Row("SELECT * FROM view_orderlist WHERE binaryOrderID = @id", "@id", res.Item1), "下单成功"));
            return Result.Ok(res.Item1.ToString(), "下单成功");
        }

        /// <summary>Settles the open orders whose cycle has ended against the price at their end time.</summary>
        public static void SettleDue(DateTime now)
        {
            foreach (var o in Db.Rows("SELECT o.*, s.symbolName AS code FROM binary_orders o JOIN symbols s ON s.symbolID = o.symbolID WHERE o.status = 'open' AND o.currentTime <= @t", "@t", now))
            {
                var code = (string)o["code"];
                if (!Prices.Known(code)) continue;
                decimal price = (decimal)Prices.At(code, (DateTime)o["currentTime"]), amount = (decimal)o["amount"];
                int dir = Math.Sign(price - (decimal)o["originalRate"]) * ((string)o["position"] == "put" ? -1 : 1);
                string status = dir > 0 ? "won" : dir < 0 ? "lost" : "tie";
                decimal profit = dir > 0 ? Math.Round(amount * (decimal)o["payout"], 2) : dir < 0 ? -amount : 0;
                decimal credit = dir > 0 ? amount + profit : dir == 0 ? amount : 0;
                int id = Convert.ToInt32(o["binaryOrderID"]), userId = Convert.ToInt32(o["userID"]), acc = Convert.ToInt32(o["accountID"]);
                bool done = Db.Tx((c, tx) =>
                {
                    if (Db.Exec(c, tx, "UPDATE binary_orders SET status = @st, currentRate = @p, profit = @pr WHERE binaryOrderID = @id AND status = 'open'",
                            "@st", status, "@p", price, "@pr", profit, "@id", id) == 0) return false;
                    if (credit > 0)
                    {
                        var bal = Db.Scalar(c, tx, "SELECT balance FROM accounts WHERE accountID = @a FOR UPDATE", "@a", acc);
                        Db.Exec(c, tx, "UPDATE accounts SET preBalance = balance, balance = balance + @m, lastModityTime = @t WHERE accountID = @a", "@m", credit, "@t", now, "@a", acc);
                        Db.Exec(c, tx, "INSERT INTO capital_flow (userID, preBalance, amount, externalID, type, changeTime) VALUES (@u, @b, @m, @x, @ty, UNIX_TIMESTAMP(@t))",
                            "@u", userId, "@b", bal, "@m", credit, "@x", id.ToString(), "@ty", dir > 0 ? 4 : 19, "@t", now);
                    }
                    return true;
                });
                if (done) Sessions.Push(userId, Result.Ok(Db.Row("SELECT * FROM view_orderlist WHERE binaryOrderID = @id", "@id", id), "订单已结算：" + status));
            }
        }
    }
}
