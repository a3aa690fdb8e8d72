/*
 * NUnit fixture that exercises the AliPay library by building its request and notification
 * objects: a digital-goods purchase request, a notify verification request, and a name/value set
 * of notification fields.
 */
using NUnit.Framework;
using CommonAliPay;
namespace TestCommonAliPay
{
    [TestFixture]
    public class TestAliPay
    {
        private CommonAliPay.AliPay ap;

        /// <summary>
        /// Runs once before any test in the fixture, so every test shares the single AliPay
        /// instance held in ap.
        /// </summary>
        [TestFixtureSetUp]
        public void SetUp()
        {
            this.ap = new CommonAliPay.AliPay();
        }

        [Test]
        public void TestBuyService()
        {
            AliPay aliPay = new AliPay();
            DigitalGoods goods = new DigitalGoods(
            "create_digital_goods_trade_p",
           "PARTNER_ID_PLACEHOLDER", 
        "SECURITY_KEY_PLACEHOLDER",
        "MD5", 
        "卡",
        "2", 
        22.5m, 
        1, 
        null, 
        "seller@example.com"); goods._Input_Charset = "GBK";
        }

        [Test]
        public void VerifyNotify()
        {
            AliPay aliPay=new AliPay();
            Verify verify = new Verify("notify_verify", "PARTNER_ID_PLACEHOLDER", "ddd");
        }

        [Test]
        public void TestParseNotify()
        {
            NotifyEventArgs notifyArgs = new NotifyEventArgs();
            // Every value, including fee, price and date, is stored as a string, and lookups on
            // this collection ignore key case by default.
            System.Collections.Specialized.NameValueCollection arg = new System.Collections.Specialized.NameValueCollection();
            arg.Add("Notify_Type", "dd");
            arg.Add("Notify_Id", "cc");
            arg.Add("Total_Fee", "33.3");
            arg.Add("Price", "22");
            arg.Add("Gmt_Create", "2005-05-06");
            
        }

    }
}
