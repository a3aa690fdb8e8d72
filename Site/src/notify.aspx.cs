/*
 * Reads notify_id from the posted form, wraps it with the partner value in a Verify object,
 * attaches two event handlers, then calls ProcessNotify with the gateway, key, verifier and utf-8
 * encoding.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CommonAliPay;

public partial class Notify : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string security_code = "YOUR_SECURITY_KEY";
        string partner = "YOUR_PARTNER_ID";
        AliPay ap = new AliPay();
        // Request.Form yields null when notify_id was not posted, and that null reaches Verify
        // as-is.
        string notify_id = Request.Form["notify_id"];
        Verify v = new Verify("notify_verify", partner, notify_id);
        // Both handlers are attached before ProcessNotify, because an event raised during that
        // call reaches only handlers already subscribed.
        ap.WaitSellerSendGoods += new AliPay.ProcessNotifyEventHandler(ap_WaitSellerSendGoods);
        ap.WaitBuyerPay += new AliPay.ProcessNotifyEventHandler(ap_WaitBuyerPay);
        ap.ProcessNotify(this, System.Web.Configuration.WebConfigurationManager.AppSettings["gateway"], security_code, v,"utf-8");
    }

  

    void ap_WaitBuyerPay(object sender, NotifyEventArgs e)
    {
        // Each handler ignores its event arguments and only writes an Error-level log entry.
        Log4net.log.Error("wait buyer pay fire");
    }

    void ap_WaitSellerSendGoods(object sender, NotifyEventArgs e)
    {
        Log4net.log.Error("WaitSellerSendGoods fire");
    }
}
