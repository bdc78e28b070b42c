/*
 * Declares read-only host and API address strings and lookup methods, most taking a view-model
 * object or list and returning one of the same type.
 */
using System.Collections.Generic;
using VMSCore.ViewModel;

namespace VMSCore.Customer
{
    /// <summary>
    /// Lacking an access modifier, this interface is internal to its assembly.
    /// </summary>
    interface ICustomerService
    {
        string Host { get; }
        string ExpressHost { get;} 
        string AckApi { get; }
        string PickApi { get; }
        string AcceptApi { get; }
        string RejectApi { get; }

        string GetKey(string inpKey);
        string GetKeyOrder();
        Order GetOrder(Order order);
        FailOrder GetFailOrder(FailOrder order);
        Biker GetBiker(Biker biker);
        /// <summary>
        /// Dynamic argument: its members resolve at run time.
        /// </summary>
        Operator GetOperator(dynamic operatorInfo);
        OrderStatus GetOrderStatus(OrderStatus orderStatus);
        List<Order> GetOrderList(List<Order> orders);
        List<OrderStatus> GetOrderStatusList(List<OrderStatus> orderStatusList);
        List<ProductSalesItem> GetProductsSalesReport(List<ProductSalesItem> productList);
        List<VendorCategory> GetVendorCategories(List<VendorCategory> vendorCategoryList);
    }
}
