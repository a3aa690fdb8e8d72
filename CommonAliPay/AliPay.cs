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

        /// <summary>
        /// Events fire, and "success" is written, only when the gateway confirms the notify_id and the posted sign is right.
        /// </summary>
        public void ProcessNotify(Page page, string gateway, string key, Verify verify, string charset)
        {
            var form = page.Request.Form;
            var fields = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (string name in form)
            {
                fields[name] = form[name];
            }
            string url = gateway + "?service=" + verify.Service + "&partner=" + verify.Partner + "&notify_id=" + HttpUtility.UrlEncode(verify.Notify_Id);
            bool verified;
            using (WebClient web = new WebClient())
            {
                verified = web.DownloadString(url).Trim() == "true";
            }
            if (!verified || form["sign"] != Sign(fields, key, charset))
            {
                page.Response.Write("fail");
                return;
            }
            NotifyEventArgs e = new NotifyEventArgs();
            foreach (var property in typeof(NotifyEventArgs).GetProperties())
            {
                property.SetValue(e, form[property.Name]);
            }
            ProcessNotifyEventHandler handler = e.Trade_Status == "WAIT_BUYER_PAY" ? WaitBuyerPay
                : e.Trade_Status == "WAIT_SELLER_SEND_GOODS" ? WaitSellerSendGoods : null;
            handler?.Invoke(this, e);
            page.Response.Write("success");
        }

        public void CreateDigitalTrade(string gateway, DigitalGoods goods, Page page)
        {
            var fields = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (var field in goods.GetType().GetFields())
            {
                string value = Convert.ToString(field.GetValue(goods), CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(value))
                {
                    fields[field.Name.ToLowerInvariant()] = value;
                }
            }
            fields["sign"] = Sign(fields, goods.Key, goods._Input_Charset);
            Encoding encoding = Encoding.GetEncoding(goods._Input_Charset);
            page.Response.Redirect(gateway + "?" + string.Join("&", fields.Select(f => f.Key + "=" + HttpUtility.UrlEncode(f.Value, encoding))));
        }

        private static string Sign(SortedDictionary<string, string> fields, string key, string charset)
        {
            string text = string.Join("&", fields.Where(f => f.Key != "sign" && f.Key != "sign_type" && !string.IsNullOrEmpty(f.Value))
                                                 .Select(f => f.Key + "=" + f.Value)) + key;
            byte[] hash = MD5.Create().ComputeHash(Encoding.GetEncoding(charset).GetBytes(text));
            return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
        }
    }
}
