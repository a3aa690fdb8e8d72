/*
 * Groups the service, partner and notify_id that AliPay.ProcessNotify sends to the gateway to
 * confirm a notification.
 */
namespace CommonAliPay
{
    public class Verify
    {
        public string Service;
        public string Partner;
        public string Notify_Id;

        public Verify(string service, string partner, string notify_id)
        {
            this.Service = service;
            this.Partner = partner;
            this.Notify_Id = notify_id;
        }
    }
}
