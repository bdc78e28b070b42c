/*
 * Serves the Ralmelor customer service's order addresses from the minolin.example hosts.
 */
namespace VMSCore.Customer
{
    internal class MinolinCustomerService : RalmelorCustomerService
    {
        public override string Host => "https://minolin.example";
        public override string ExpressHost => "https://express.minolin.example";
    }
}
