using System;

namespace CommonAliPay
{
    public class Verify
    {
        public String Service;
        public String Partner;
        public String Notify_Id;

        public Verify(String service, String partner, String notify_id)
        {
            this.Service = service;
            this.Partner = partner;
            this.Notify_Id = notify_id;
        }
    }
}
