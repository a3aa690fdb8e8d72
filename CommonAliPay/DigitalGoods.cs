/*
 * Holds the fields of a digital-goods trade, which AliPay sends as query parameters, each public
 * field under its lowercased name.
 */
using System;

namespace CommonAliPay
{
    public class DigitalGoods
    {
        public String Service;
        public String Partner;
        public String Sign_Type;
        public String Subject;
        public String Out_Trade_No;
        public Decimal Price;
        public int Quantity;
        public String Buyer_Email;
        public String Seller_Email;
        /// <summary>
        /// The constructor leaves this null, so callers assign it; a null value is sent as nothing.
        /// </summary>
        public String Notify_Url;
        /// <summary>
        /// Sent as _input_charset and also used by AliPay to URL-encode and sign.
        /// </summary>
        public String _Input_Charset = "utf-8";
        /// <summary>
        /// Internal, so reflection over public fields skips it and the key only enters the
        /// signature.
        /// </summary>
        internal String Key;

        public DigitalGoods(String service, String partner, String key, String sign_type, String subject, String out_trade_no,
            Decimal price, int quantity, String buyer_email, String seller_email)
        {
            this.Service = service;
            this.Partner = partner;
            this.Key = key;
            this.Sign_Type = sign_type;
            this.Subject = subject;
            this.Out_Trade_No = out_trade_no;
            this.Price = price;
            this.Quantity = quantity;
            this.Buyer_Email = buyer_email;
            this.Seller_Email = seller_email;
        }
    }
}
