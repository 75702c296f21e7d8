// Stands in for the trading back end: hosts the five WCF services on 127.0.0.1, pushes generated
// quote ticks over a WebSocket feed, keeps its data in MariaDB and settles open orders when their
// cycle ends. Prices come from one deterministic function of symbol and time, so the history it
// serves and the ticks it pushes agree.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using MySqlConnector;
using Newtonsoft.Json;
using WebSocketSharp.Server;

namespace TradeServer
{
    static class Db
    {
        public static string ConnStr = Environment.GetEnvironmentVariable("TRADESERVER_DB")
            ?? "Server=127.0.0.1;Port=3306;Database=torvavan;User ID=torvavan;Password=torvavan;CharSet=utf8mb4";

        static MySqlCommand Cmd(MySqlConnection c, MySqlTransaction tx, string sql, object[] ps)
        {
            var cmd = new MySqlCommand(sql, c, tx);
            for (int i = 0; i + 1 < ps.Length; i += 2) cmd.Parameters.AddWithValue((string)ps[i], ps[i + 1]);
            return cmd;
        }

        /// <summary>Runs body on one connection and transaction; commits unless it throws.</summary>
        public static T Tx<T>(Func<MySqlConnection, MySqlTransaction, T> body)
        {
            using (var c = new MySqlConnection(ConnStr))
            {
                c.Open();
                using (var tx = c.BeginTransaction()) { var r = body(c, tx); tx.Commit(); return r; }
            }
        }

        /// <summary>Rows as name/value maps (DBNull as null); ps are name, value pairs.</summary>
        public static List<Dictionary<string, object>> Rows(string sql, params object[] ps) => Tx((c, tx) => Rows(c, tx, sql, ps));
        public static List<Dictionary<string, object>> Rows(MySqlConnection c, MySqlTransaction tx, string sql, params object[] ps)
        {
            var list = new List<Dictionary<string, object>>();
            using (var r = Cmd(c, tx, sql, ps).ExecuteReader())
                while (r.Read())
                {
                    var row = new Dictionary<string, object>();
                    for (int i = 0; i < r.FieldCount; i++) row[r.GetName(i)] = r.IsDBNull(i) ? null : r.GetValue(i);
                    list.Add(row);
                }
            return list;
        }

        public static Dictionary<string, object> Row(string sql, params object[] ps) => Rows(sql, ps).FirstOrDefault();
        public static object Scalar(string sql, params object[] ps) => Tx((c, tx) => Scalar(c, tx, sql, ps));
        public static object Scalar(MySqlConnection c, MySqlTransaction tx, string sql, params object[] ps) => Cmd(c, tx, sql, ps).ExecuteScalar();
        public static int Exec(string sql, params object[] ps) => Tx((c, tx) => Exec(c, tx, sql, ps));
        public static int Exec(MySqlConnection c, MySqlTransaction tx, string sql, params object[] ps) => Cmd(c, tx, sql, ps).ExecuteNonQuery();
    }

    /// <summary>JSON answers in the client's ServiceResult shape.</summary>
    static class Result
    {
        public static string Ok(object data, string msg = "成功") => JsonConvert.SerializeObject(new { Code = 1, Msg = msg, Data = data });
        public static string Fail(string msg, int code = 0) => JsonConvert.SerializeObject(new { Code = code, Msg = msg, Data = (object)null });

        /// <summary>A page of a view: the client's where text runs as given against the rows of from.</summary>
        public static string Page(string from, string where, string orderBy, int page, int pageSize)
        {
            page = Math.Max(page, 1); pageSize = Math.Max(pageSize, 1);
            string src = "(" + from + ") t " + (where ?? "");
            var count = Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM " + src));
            var rows = Db.Rows("SELECT * FROM " + src + " ORDER BY " + orderBy + " LIMIT @o, @n", "@o", (long)(page - 1) * pageSize, "@n", pageSize);
            return Ok(new { Page = page, PageSize = pageSize, DataCount = count, IResult = rows });
        }
    }

    /// <summary>The generated price series: reference price from the symbols table, smooth noise over time.</summary>
    static class Prices
    {
        class Sym { public int Id; public double Base; public int Digits; public bool Display; }
        static Dictionary<string, Sym> syms = new Dictionary<string, Sym>();

        public static void Load()
        {
            var d = new Dictionary<string, Sym>();
            foreach (var r in Db.Rows("SELECT symbolID, symbolName, currentPrice, stepValue, isDisplay FROM symbols"))
            {
                var step = Convert.ToDecimal(r["stepValue"]);
                int digits = 0;
                while (step > 0 && step < 1 && digits < 8) { step *= 10; digits++; }
                d[(string)r["symbolName"]] = new Sym { Id = Convert.ToInt32(r["symbolID"]), Base = Convert.ToDouble(r["currentPrice"]), Digits = digits, Display = Convert.ToBoolean(r["isDisplay"]) };
            }
            syms = d;
        }

        public static bool Known(string symbol) => symbol != null && syms.ContainsKey(symbol);
        public static IEnumerable<string> Displayed => syms.Where(s => s.Value.Display).Select(s => s.Key);

        static double Noise(uint seed, long i)
        {
            ulong h = (ulong)i * 0x9E3779B97F4A7C15UL ^ seed * 0xC2B2AE3D27D4EB4FUL;
            h ^= h >> 31; h *= 0xBF58476D1CE4E5B9UL; h ^= h >> 29;
            return (h % 20001) / 10000.0 - 1.0;
        }

        static double Smooth(uint seed, double x)
        {
            long i = (long)Math.Floor(x);
            double f = x - i; f = f * f * (3 - 2 * f);
            return Noise(seed, i) * (1 - f) + Noise(seed, i + 1) * f;
        }

        static readonly double[] Periods = { 15, 240, 3600, 86400, 604800 };
        static readonly double[] Amps = { 0.0003, 0.0012, 0.004, 0.012, 0.03 };

        /// <summary>Price of symbol at time t (local time), rounded to its tick.</summary>
        public static double At(string symbol, DateTime t)
        {
            var s = syms[symbol];
            uint seed = 2166136261;
            foreach (char ch in symbol) seed = (seed ^ ch) * 16777619;
            double secs = (t - new DateTime(2000, 1, 1)).TotalSeconds, v = 0;
            for (int k = 0; k < Periods.Length; k++) v += Amps[k] * Smooth(seed + (uint)k, secs / Periods[k]);
            return Math.Round(s.Base * (1 + v), s.Digits);
        }

        /// <summary>The last count bars of length interval x periodicity, the last one still forming at now.</summary>
        public static Bar[] Bars(string symbol, Periodicity p, int interval, int count, DateTime now)
        {
            if (!Known(symbol) || count <= 0) return new Bar[0];
            double unit = p == Periodicity.Secondly ? 1 : p == Periodicity.Minutely ? 60 : p == Periodicity.Hourly ? 3600 : p == Periodicity.Daily ? 86400 : 604800;
            var len = TimeSpan.FromSeconds(unit * Math.Max(interval, 1));
            now = new DateTime(now.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond);
            var last = new DateTime(now.Ticks / len.Ticks * len.Ticks);
            count = Math.Min(count, 20000);
            int samples = (int)Math.Min(len.TotalSeconds, 240);
            var bars = new Bar[count];
            for (int k = 0; k < count; k++)
            {
                var start = last - TimeSpan.FromTicks(len.Ticks * (count - 1 - k));
                var end = k == count - 1 ? now : start + len;
                var b = new Bar { Date = start, Open = At(symbol, start), Close = At(symbol, end) };
                b.High = Math.Max(b.Open, b.Close); b.Low = Math.Min(b.Open, b.Close);
                for (int j = 1; j < samples; j++)
                {
                    var t = start + TimeSpan.FromTicks((end - start).Ticks * j / samples);
                    double v = At(symbol, new DateTime(t.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond));
                    b.High = Math.Max(b.High, v); b.Low = Math.Min(b.Low, v);
                }
                bars[k] = b;
            }
            return bars;
        }
    }

    /// <summary>The quote feed's socket behaviour: it only listens; ticks are broadcast to every session.</summary>
    public class Feed : WebSocketBehavior { }

    static class Program
    {
        const string Http = "http://127.0.0.1:8731/", Tcp = "net.tcp://127.0.0.1:8732/UserService", Ws = "ws://127.0.0.1:8733";

        static void Main()
        {
            Prices.Load();
            var hosts = new List<ServiceHost>();
            var http = new BasicHttpBinding { MaxReceivedMessageSize = 64 << 20, HostNameComparisonMode = HostNameComparisonMode.Exact };
            http.ReaderQuotas.MaxArrayLength = int.MaxValue;
            void Host(object svc, Type contract, string address, System.ServiceModel.Channels.Binding binding)
            {
                var h = svc is Type t ? new ServiceHost(t) : new ServiceHost(svc);
                h.AddServiceEndpoint(contract, binding, address);
                h.Open();
                hosts.Add(h);
            }
            Host(new HistoryService(), typeof(IHistoryService), Http + "HistoryService", http);
            Host(new SymbolService(), typeof(ISymbolService), Http + "SymbolService", http);
            Host(new PlaceOrderService(), typeof(IPlaceOrder), Http + "PlaceOrder", http);
            Host(new UserCenterService(), typeof(IUserCenterService), Http + "UserCenterService", http);
            Host(typeof(UserService), typeof(IUserService), Tcp, new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = 64 << 20 });

            var wss = new WebSocketServer(Ws);
            wss.Log.Output = (data, file) => { }; // a client that drops its socket is logged as fatal; not worth showing
            wss.AddWebSocketService<Feed>("/");
            wss.Start();

            new Thread(() => Loop(wss)) { IsBackground = true }.Start();
            Console.WriteLine("TradeServer listening: " + Http + " (History/Symbol/PlaceOrder/UserCenter), " + Tcp + ", " + Ws + "/");
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.WaitOne();
            wss.Stop();
            foreach (var h in hosts) try { h.Close(); } catch { h.Abort(); }
        }

        /// <summary>Once a second: one tick per displayed symbol, then settle the orders whose cycle ended.</summary>
        static void Loop(WebSocketServer wss)
        {
            for (long n = 0; ; n++)
            {
                var now = DateTime.Now;
                Thread.Sleep(1000 - now.Millisecond);
                now = new DateTime(DateTime.Now.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond);
                try
                {
                    if (n % 60 == 59) Prices.Load();
                    foreach (var s in Prices.Displayed)
                        wss.WebSocketServices["/"].Sessions.Broadcast(JsonConvert.SerializeObject(new
                        {
                            SymbolName = s, CurrentPrice = Prices.At(s, now), CurrentTime = now.ToString("yyyy-MM-ddTHH:mm:ss"), Volume = 1 + (now.Second * 7 + s.Length) % 9
                        }));
                    Orders.SettleDue(now);
                }
                catch (Exception ex) { Console.WriteLine("loop: " + ex.Message); }
            }
        }
    }
}
