/*
 * Carries notification values that AliPay.ProcessNotify copies from the posted form, property by
 * name.
 */
using System;

namespace CommonAliPay
{
    public class NotifyEventArgs : EventArgs
    {
        public String Notify_Type { get; set; }
        public String Notify_Id { get; set; }
        public String Total_Fee { get; set; }
        public String Price { get; set; }
        public String Gmt_Create { get; set; }
        public String Trade_Status { get; set; }
    }
}
