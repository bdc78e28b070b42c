/*
 * Builds one customer's order addresses and maps its data. The four action addresses are formed
 * from Host, which subclasses override. Every mapping method returns its input unchanged, except
 * GetOperator, which builds an Operator from a dynamic object's id and name.
 */
using System.Collections.Generic;
using System.Linq;
using VMSCore.ViewModel;

namespace VMSCore.Customer
{
    /// <summary>
    /// The "VMS" customer. The other customers derive from it and change only their hosts.
    /// </summary>
    internal class RalmelorCustomerService : ICustomerService
    {
        public virtual string Host => "https://ralmelor.example";
        public virtual string ExpressHost => "https://express.ralmelor.example";
        public string AckApi => Host + "/api/order/ack";
        public string PickApi => Host + "/api/order/pick";
        public string AcceptApi => Host + "/api/order/accept";
        public string RejectApi => Host + "/api/order/reject";

        public string GetKey(string inpKey)
        {
            return inpKey;
        }

        public string GetKeyOrder()
        {
            // GetKey returns its argument, so this returns "Order".
            return GetKey("Order");
        }

        public Order GetOrder(Order order)
        {
            return order;
        }

        public FailOrder GetFailOrder(FailOrder order)
        {
            return order;
        }

        public Biker GetBiker(Biker biker)
        {
            return biker;
        }

        public Operator GetOperator(dynamic operatorInfo)
        {
            // The members are bound at run time: a missing id or name throws
            // RuntimeBinderException, and id must convert to int.
            return new Operator { Id = operatorInfo.id, Name = operatorInfo.name };
        }

        public OrderStatus GetOrderStatus(OrderStatus orderStatus)
        {
            return orderStatus;
        }

        public List<Order> GetOrderList(List<Order> orders)
        {
            // Builds a new list through GetOrder, so it holds the same elements in a different
            // list; a null list throws ArgumentNullException.
            return orders.Select(GetOrder).ToList();
        }

        public List<OrderStatus> GetOrderStatusList(List<OrderStatus> orderStatusList)
        {
            return orderStatusList.Select(GetOrderStatus).ToList();
        }

        public List<ProductSalesItem> GetProductsSalesReport(List<ProductSalesItem> productList)
        {
            // Returns the same list instance, not a copy.
            return productList;
        }

        public List<VendorCategory> GetVendorCategories(List<VendorCategory> vendorCategoryList)
        {
            return vendorCategoryList;
        }
    }
}
