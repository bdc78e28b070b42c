/*
 * Names the API endpoints, each keyed to one address in Constants.Application.Api.Urls.
 */
namespace VMSCore.Helper
{
    internal static class Enumerations
    {
        internal enum Api
        {
            Ping,
            OrderAck,
            OrderPick,
            OrderAccept,
            OrderReject
        }
    }
}
