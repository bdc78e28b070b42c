/*
 * Serves the Ralmelor customer service's order addresses from the dorrovio.example hosts.
 */
namespace VMSCore.Customer
{
    internal class DorrovioCustomerService : RalmelorCustomerService
    {
        public override string Host => "https://dorrovio.example";
        public override string ExpressHost => "https://express.dorrovio.example";
    }
}
