using System.Collections.Generic;

namespace VMSCore.Helper
{
    internal static class Constants
    {
        internal static class Application
        {
            internal static class Api
            {
                /// <summary>
                /// Each Api's address, on the VMS API by default. SetOrderApi points the order
                /// actions at the customer's; Ping is the setting that points pings elsewhere.
                /// </summary>
                internal static readonly Dictionary<Enumerations.Api, string> Urls = new Dictionary<Enumerations.Api, string>
                {
                    { Enumerations.Api.Ping, BaseInfo.OrderPrefixApi + "/api/ping" },
                    { Enumerations.Api.OrderAck, BaseInfo.OrderPrefixApi + "/api/order/ack" },
                    { Enumerations.Api.OrderPick, BaseInfo.OrderPrefixApi + "/api/order/pick" },
                    { Enumerations.Api.OrderAccept, BaseInfo.OrderPrefixApi + "/api/order/accept" },
                    { Enumerations.Api.OrderReject, BaseInfo.OrderPrefixApi + "/api/order/reject" }
                };
            }
        }
    }
}
