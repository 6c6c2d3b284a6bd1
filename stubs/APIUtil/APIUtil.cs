// Stand-in for the WCT3 cloud link (APIUtil of the client middleware): the cloud server cannot be
// reached here. It keeps a record of each upload of the not-sold-out warnings it is asked for and
// reports the server online; the services call it as they would the real link.
using System;
using System.Collections.Generic;

namespace JalviNo.Dinner.WCT3.ClientMiddleWare
{
    public class APIUtil
    {
        public static APIUtil Instance { get; } = new APIUtil();

        /// <summary>Times at which an upload of the sold-out warnings was asked for.</summary>
        public List<DateTime> Uploads { get; } = new List<DateTime>();

        /// <summary>Uploads the sold-out warnings (提交菜品未出沽单据) to the cloud.</summary>
        public void UploadWran()
        {
            lock (Uploads) Uploads.Add(DateTime.Now);
        }

        public bool CheckServerOnline()
        {
            return true;
        }
    }
}
