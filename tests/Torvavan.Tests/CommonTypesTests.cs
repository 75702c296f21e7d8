/*
 * Exercises Common's shared types without a server. It parses JSON service answers and quote
 * messages into typed results, and drives the XML login cache and the ThreadHelper loop. It also
 * checks that Logger routes connection failures to ExceptionHelper's session event, and that
 * payment hashes are hex digests. The XML and logger cases touch a file and a process-wide event,
 * so each undoes its change before asserting.
 */
using System;
using System.IO;
using System.Threading;
using Torvavan.Common;
using Torvavan.TradeEngine.Model;
using Xunit;

namespace Torvavan.Tests
{
    /// <summary>
    /// The shared types of Common that the services, view models and views rest on.
    /// </summary>
    public class CommonTypesTests
    {
        [Fact]
        public void ServiceAnswersParseIntoResultsWithPagedData()
        {
            // Code 1 makes Success true, and Data is deserialized as a PagingEntity whose IResult
            // list holds order rows.
            var page = ServiceResultParsing.Convert<PagingEntity<view_orderlist>>(
                "{\"Code\":1,\"Msg\":\"ok\",\"Data\":{\"Page\":2,\"PageSize\":10,\"DataCount\":11,\"IResult\":[{\"userID\":3}]}}");
            // A negative Code gives Success false and keeps Msg; with no Data in the JSON, Data
            // stays null.
            var failed = ServiceResultParsing.Convert<user>("{\"Code\":-1,\"Msg\":\"wrong password\"}");

            Assert.True(page.Success);
            Assert.Equal(2, page.Data.Page);
            Assert.Equal(11, page.Data.DataCount);
            Assert.Equal(3, page.Data.IResult[0].userID);
            Assert.False(failed.Success);
            Assert.Equal("wrong password", failed.Msg);
            Assert.Null(failed.Data);
        }

        [Fact]
        public void QuoteMessagesParseAndUnreadableOnesGiveNull()
        {
            var tick = WebSocketHelper.SocketResultParsing("{\"SymbolName\":\"XAUUSD\",\"CurrentPrice\":1234.5,\"CurrentTime\":\"2026-12-14T12:00:01\",\"Volume\":3}");

            Assert.Equal("XAUUSD", tick.SymbolName);
            Assert.Equal(1234.5, tick.CurrentPrice);
            Assert.Equal(new DateTime(2026, 12, 14, 12, 0, 1), tick.CurrentTime);
            // Text that is not JSON, and an object with no fields, both give null instead of a
            // half-filled tick.
            Assert.Null(WebSocketHelper.SocketResultParsing("connected"));
            Assert.Null(WebSocketHelper.SocketResultParsing("{}"));
        }

        [Fact]
        public void LoginCacheRemembersTheAccountUntilRememberingIsOff()
        {
            // A fresh temp file name keeps runs from sharing one cache file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            XmlHelper.CreateXml(path);
            Assert.False(XmlHelper.IsExitXmlNode(path, "Account"));
            XmlHelper.AddXmlNode(path, "Account", string.Empty);
            // With the flag false the account is stored; with it true the node is emptied.
            XmlHelper.ChangedXml(path, "Account", "13800000001", false);
            Assert.Equal("13800000001", XmlHelper.ReadXmlNodeValue(path, "Account"));
            XmlHelper.ChangedXml(path, "Account", "13800000001", true);
            Assert.Equal(string.Empty, XmlHelper.ReadXmlNodeValue(path, "Account"));
            File.Delete(path);
        }

        [Fact]
        public void ThreadHelperRunsTheBodyUntilItReturnsFalseOrIsStopped()
        {
            int runs = 0;
            // The body returns true while runs is below 3. Runs 1 and 2 return true, and run 3
            // returns false, so the loop ends at exactly 3.
            new ThreadHelper().Start(() => ++runs < 3);
            Assert.True(TestSupport.WaitFor(() => runs == 3, 5));

            int loops = 0;
            var looping = new ThreadHelper();
            looping.Start(() => { Interlocked.Increment(ref loops); Thread.Sleep(10); return true; });
            Assert.True(TestSupport.WaitFor(() => loops > 0, 5));
            // The first 100 ms sleep lets an iteration already in flight finish; the count must
            // then stay still over the second.
            looping.Stop();
            Thread.Sleep(100);
            int stopped = loops;
            Thread.Sleep(100);
            Assert.Equal(stopped, loops);
            Assert.Equal(3, runs);
        }

        [Fact]
        public void LoggedConnectionFailuresTellOfALostSession()
        {
            var senders = new System.Collections.Generic.List<object>();
            EventHandler<string> handler = (sender, e) => senders.Add(sender);
            // The handler records each sender and is removed before the asserts, so later code
            // raising the event does not reach this list.
            ExceptionHelper.Instance.OnSessionClosed += handler;
            var lost = new System.ServiceModel.CommunicationException("lost");
            Logger.Error("Call", new InvalidOperationException("not a connection failure"));
            Logger.Error("Call", lost);
            ExceptionHelper.Instance.OnSessionClosed -= handler;

            // Only the CommunicationException raised the event, and the exception itself is the
            // sender.
            Assert.Contains(lost, senders);
            Assert.DoesNotContain(senders, s => s is InvalidOperationException);
        }

        [Fact]
        public void PaymentHashesAreHexDigestsThatDependOnCodeAndPurpose()
        {
            string pay = Encryption.GetPayMoneyHash("100");
            // The digest is 32 lowercase hex digits. It repeats for the same amount and changes
            // with the amount or with the withdraw purpose.
            Assert.Matches("^[0-9a-f]{32}$", pay);
            Assert.Equal(pay, Encryption.GetPayMoneyHash("100"));
            Assert.NotEqual(pay, Encryption.GetPayMoneyHash("101"));
            Assert.NotEqual(pay, Encryption.GetWithdrawHash("100"));
        }
    }
}
