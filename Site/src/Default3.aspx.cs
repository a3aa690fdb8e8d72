/*
 * On each page load, builds a digital-goods trade request and passes it to
 * AliPay.CreateDigitalTrade, along with the gateway address from app settings and the current
 * page.
 */
using System;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CommonAliPay;
public partial class _Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string security_code = "YOUR_SECURITY_KEY";
        string partner = "YOUR_PARTNER_ID";
        AliPay ap = new CommonAliPay.AliPay();
        // Guid.NewGuid gives each load a distinct value in this argument position, so a reload
        // never repeats it; 255.1m is a decimal literal, which avoids binary floating-point
        // rounding.
        DigitalGoods dg = new CommonAliPay.DigitalGoods("create_digital_goods_trade_p", partner, security_code, "MD5", "卡2"
                                                    , Guid.NewGuid().ToString(), 255.1m, 1, "account@shop.example", "account@shop.example");
        // AppSettings returns null when the notify_url key is missing, and that null is assigned
        // unchanged.
        dg.Notify_Url = System.Web.Configuration.WebConfigurationManager.AppSettings["notify_url"];
        ap.CreateDigitalTrade(System.Web.Configuration.WebConfigurationManager.AppSettings["gateway"],dg,this);
    }
}
