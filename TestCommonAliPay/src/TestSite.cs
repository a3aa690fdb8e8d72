/*
 * Drives the site on port 8080 and the gateway on 8081 over HTTP, checking event firings by
 * counting lines in the site's ali.log. Each test reads a count before acting and expects it to
 * grow by one, or to stay put when a notification is refused.
 */
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using NUnit.Framework;
namespace TestCommonAliPay
{
    // Through the site and the gateway stand-in that `./run.sh test` starts.
    [TestFixture]
    public class TestSite
    {
        private const string Gateway = "http://127.0.0.1:8081/cooperate/gateway.do";
        private readonly WebClient web = new WebClient();

        /// <summary>
        /// Counts regex matches across the whole log, so "fire" also matches both event lines; a
        /// missing log counts as 0.
        /// </summary>
        private static int Fired(string line)
        {
            string log = TestContext.CurrentContext.TestDirectory + "/../../../../Site/src/ali.log";
            return File.Exists(log) ? Regex.Matches(File.ReadAllText(log), line).Count : 0;
        }

        private string Trade(string page)
        {
            int fired = Fired("wait buyer pay fire");
            var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:8080/" + page);
            // Redirects are not followed, so the Location header, the signed gateway URL, can be
            // read and replayed.
            request.AllowAutoRedirect = false;
            string location = request.GetResponse().Headers["Location"];
            StringAssert.StartsWith(Gateway + "?", location);
            // Requesting that URL makes the gateway post its notification, and the body returned
            // is the site's reply.
            Assert.AreEqual("success", web.DownloadString(location));
            Assert.AreEqual(fired + 1, Fired("wait buyer pay fire"));
            return location;
        }

        [Test]
        public void DigitalTradeFiresWaitBuyerPay()
        {
            Trade("Default3.aspx");
        }

        [Test]
        public void StandardTradeFiresWaitSellerSendGoodsWhenPaid()
        {
            // The out_trade_no from the redirect URL lets the pay service find the stored trade.
            string trade = Regex.Match(Trade("StandardPay.aspx"), "out_trade_no=([^&]+)").Groups[1].Value;
            int fired = Fired("WaitSellerSendGoods fire");
            Assert.AreEqual("success", web.DownloadString(Gateway + "?service=pay&out_trade_no=" + trade));
            Assert.AreEqual(fired + 1, Fired("WaitSellerSendGoods fire"));
        }

        [Test]
        public void NotifyWithUnissuedIdFails()
        {
            int fired = Fired("fire");
            // Signed with the key: only the gateway's check refuses it.
            var form = new NameValueCollection { { "notify_id", "0" }, { "trade_status", "WAIT_BUYER_PAY" }, { "sign", "eb7c43b5807af1b6a4c5525a0038cbda" } };
            Assert.AreEqual("fail", Encoding.UTF8.GetString(web.UploadValues("http://127.0.0.1:8080/notify.aspx", form)));
            Assert.AreEqual(fired, Fired("fire"));
        }
    }
}
