/*
 * Serves the Ralmelor customer service's order addresses from sdk.example hosts.
 */
namespace VMSCore.Customer
{
    internal class SDKCustomerService : RalmelorCustomerService
    {
        public override string Host => "https://sdk.example";
        public override string ExpressHost => "https://express.sdk.example";
    }
}
