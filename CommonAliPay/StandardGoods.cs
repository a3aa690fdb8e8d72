/*
 * Adds logistics and payment-type fields to a trade; because AliPay reads the fields of the
 * runtime type, CreateStandardTrade sends these alongside the inherited ones.
 */
using System;

namespace CommonAliPay
{
    public class StandardGoods : DigitalGoods
    {
        public String Logistics_Type;
        /// <summary>
        /// A decimal, so even zero becomes "0" and is sent, unlike a null string field.
        /// </summary>
        public Decimal Logistics_Fee;
        public String Logistics_Payment;
        public String Payment_Type;

        public StandardGoods(String service, String partner, String key, String sign_type, String subject, String out_trade_no,
            Decimal price, int quantity, String buyer_email, String seller_email,
            String logistics_type, Decimal logistics_fee, String logistics_payment, String payment_type)
            : base(service, partner, key, sign_type, subject, out_trade_no, price, quantity, buyer_email, seller_email)
        {
            this.Logistics_Type = logistics_type;
            this.Logistics_Fee = logistics_fee;
            this.Logistics_Payment = logistics_payment;
            this.Payment_Type = payment_type;
        }
    }
}
