/*
 * On each page load, builds a standard-goods trade request and passes it to
 * AliPay.CreateStandardTrade, along with the gateway address from app settings and the current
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

public partial class StandardPay : System.Web.UI.Page
{
    
    protected void Page_Load(object sender, EventArgs e)
    {   AliPay ap = new AliPay();   
        string security_code = "YOUR_SECURITY_KEY";
        string partner = "YOUR_PARTNER_ID";

        // The leading arguments match the digital-goods constructor in order; four more follow:
        // "EMS", the integer 25, "BUYER_PAY" and "1".
        StandardGoods sg = new CommonAliPay.StandardGoods("trade_create_by_buyer", partner, security_code, "MD5", "卡2"
                                                         ,Guid.NewGuid().ToString(), 255.1m, 1, "account@shop.example","account@shop.example", "EMS", 25, "BUYER_PAY", "1");
        // This is assigned before the trade call, so the object handed over already carries the
        // notification address.
        sg.Notify_Url = System.Web.Configuration.WebConfigurationManager.AppSettings["notify_url"];
        ap.CreateStandardTrade(System.Web.Configuration.WebConfigurationManager.AppSettings["gateway"], sg,this);
    }
}
