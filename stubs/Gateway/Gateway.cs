// A plain stand-in for the payment gateway: it checks signed trades, posts their notifications and
// confirms the notify_ids it issued. Arguments: [prefix [partner key]]
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;

class Gateway
{
    static string Partner = "YOUR_PARTNER_ID", Key = "YOUR_SECURITY_KEY";
    static ConcurrentDictionary<string, NameValueCollection> trades = new ConcurrentDictionary<string, NameValueCollection>(),
        issued = new ConcurrentDictionary<string, NameValueCollection>();

    static void Main(string[] args)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(args.Length > 0 ? args[0] : "http://127.0.0.1:8081/cooperate/");
        if (args.Length > 2) { Partner = args[1]; Key = args[2]; }
        listener.Start();
        while (true)
            new Thread(Serve).Start(listener.GetContext());
    }

    static void Serve(object request)
    {
        var context = (HttpListenerContext)request;
        string query = context.Request.RawUrl.Split('?').Last();
        string charset = HttpUtility.ParseQueryString(query)["_input_charset"] ?? "utf-8";
        NameValueCollection q = HttpUtility.ParseQueryString(query, Encoding.GetEncoding(charset)), trade;
        // Unlike Alipay's gateway, which shows the buyer a payment page for a new trade, this stub
        // posts the WAIT_BUYER_PAY notification at once and answers with whatever notify_url
        // replied.
        string answer = q["service"] == "notify_verify"
            ? (q["partner"] == Partner && issued.ContainsKey(q["notify_id"] ?? "") ? "true" : "false")
            : q["service"] == "pay"
            ? (trades.TryGetValue(q["out_trade_no"] ?? "", out trade) ? Notify(trade, "WAIT_SELLER_SEND_GOODS") : "no such trade")
            : q["partner"] != Partner || q["sign"] != Sign(q, charset) ? "invalid sign"
            : Notify(trades[q["out_trade_no"]] = q, "WAIT_BUYER_PAY");
        context.Response.Close(Encoding.UTF8.GetBytes(answer), false);
    }

    static string Notify(NameValueCollection trade, string status)
    {
        var c = CultureInfo.InvariantCulture;
        decimal total = decimal.Parse(trade["price"], c) * int.Parse(trade["quantity"]) + decimal.Parse(trade["logistics_fee"] ?? "0", c);
        var form = new NameValueCollection { { "notify_type", "trade_status_sync" },
            { "notify_id", Guid.NewGuid().ToString("N") }, { "out_trade_no", trade["out_trade_no"] }, { "trade_status", status },
            { "price", trade["price"] }, { "total_fee", total.ToString(c) }, { "gmt_create", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") } };
        form["sign"] = Sign(form, "utf-8");
        form["sign_type"] = "MD5";
        issued[form["notify_id"]] = form;
        return Encoding.UTF8.GetString(new WebClient().UploadValues(trade["notify_url"], form));
    }

    static string Sign(NameValueCollection p, string charset)
    {
        string text = string.Join("&", p.AllKeys.Where(k => k != "sign" && k != "sign_type" && p[k] != "")
            .OrderBy(k => k, StringComparer.Ordinal).Select(k => k + "=" + p[k])) + Key;
        return string.Concat(MD5.Create().ComputeHash(Encoding.GetEncoding(charset).GetBytes(text)).Select(b => b.ToString("x2")));
    }
}
