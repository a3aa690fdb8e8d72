/*
 * Builds signed payment-gateway redirects from goods objects and checks the gateway's
 * notifications. CreateDigitalTrade turns the goods' public fields into lowercase query
 * parameters, adds an MD5 signature from Sign and redirects the page; ProcessNotify confirms a
 * posted notification with the gateway and by recomputing that signature, then raises the event
 * matching trade_status.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.UI;

namespace CommonAliPay
{
    public class AliPay
    {
        public delegate void ProcessNotifyEventHandler(object sender, NotifyEventArgs e);

        public event ProcessNotifyEventHandler WaitBuyerPay;
        public event ProcessNotifyEventHandler WaitSellerSendGoods;

        public void CreateStandardTrade(string gateway, StandardGoods goods, Page page)
        {
            CreateDigitalTrade(gateway, goods, page);
        }

        public void CreateDigitalTrade(string gateway, DigitalGoods goods, Page page)
        {
            // GetType gives the runtime type, so StandardGoods fields are sent too, while the
            // internal Key is not public and never leaves the server; null fields become empty
            // strings and are dropped from both the URL and the signature.
            var fields = goods.GetType().GetFields().ToDictionary(
                f => f.Name.ToLowerInvariant(), f => Convert.ToString(f.GetValue(goods), CultureInfo.InvariantCulture));
            fields["sign"] = Sign(fields, goods.Key, goods._Input_Charset);
            page.Response.Redirect(gateway + "?" + string.Join("&", fields.Where(f => f.Value != "").Select(
                f => f.Key + "=" + HttpUtility.UrlEncode(f.Value, Encoding.GetEncoding(goods._Input_Charset)))));
        }

        public void ProcessNotify(Page page, string gateway, string key, Verify verify, string charset)
        {
            var form = page.Request.Form;
            string reply = new WebClient().DownloadString(
                gateway + "?service=" + verify.Service + "&partner=" + verify.Partner + "&notify_id=" + HttpUtility.UrlEncode(verify.Notify_Id));
            // Either a reply other than true or a signature mismatch ends in fail with no event
            // raised.
            if (reply.Trim() != "true" || form["sign"] != Sign(form.AllKeys.ToDictionary(k => k, k => form[k]), key, charset))
            {
                page.Response.Write("fail");
                return;
            }
            NotifyEventArgs e = new NotifyEventArgs();
            foreach (var property in typeof(NotifyEventArgs).GetProperties())
            {
                // Request.Form ignores key case, so Trade_Status reads the posted trade_status;
                // absent fields stay null.
                property.SetValue(e, form[property.Name]);
            }
            (e.Trade_Status == "WAIT_BUYER_PAY" ? WaitBuyerPay
                : e.Trade_Status == "WAIT_SELLER_SEND_GOODS" ? WaitSellerSendGoods : null)?.Invoke(this, e);
            page.Response.Write("success");
        }

        private static string Sign(Dictionary<string, string> fields, string key, string charset)
        {
            // Keys sort ordinally; e.g. price=9.90 and quantity=1 with key K hash the text
            // price=9.90&quantity=1K.
            string text = string.Join("&", fields.Where(f => f.Key != "sign" && f.Key != "sign_type" && !string.IsNullOrEmpty(f.Value))
                .OrderBy(f => f.Key, StringComparer.Ordinal).Select(f => f.Key + "=" + f.Value)) + key;
            byte[] hash = MD5.Create().ComputeHash(Encoding.GetEncoding(charset).GetBytes(text));
            return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
        }
    }
}
