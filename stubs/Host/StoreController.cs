// Stand-in for the nopCommerce store's pages that call a payment plug-in: plugin list, checkout,
// completed page, order details and the admin order view. One fixed cart and buyer.
using Microsoft.AspNetCore.Mvc;
using Nop.Core.Domain.Common;
using Nop.Core.Domain.Customers;
using Nop.Core.Domain.Orders;
using Nop.Data;
using Nop.Services.Orders;
using Nop.Services.Payments;
using Nop.Services.Plugins;

namespace Host;

public class StoreController(IPluginService pluginService, IPaymentPluginManager paymentPluginManager, IOrderService orderService,
    MemoryRepository<Customer> customers, MemoryRepository<Address> addresses) : Controller
{
    private static readonly List<ShoppingCartItem> Cart = [new() { UnitPrice = 10, Quantity = 2 }, new() { UnitPrice = 2.5m, Quantity = 1 }];

    private IPaymentMethod PaymentMethod => pluginService.GetPluginDescriptors()
        .Select(descriptor => paymentPluginManager.LoadPluginBySystemName(descriptor.SystemName)).FirstOrDefault(method => method != null);

    public IActionResult Home() => View(pluginService.GetPluginDescriptors()
        .Select(descriptor => (descriptor, descriptor.Installed ? ((IPlugin)HttpContext.RequestServices.GetService(descriptor.PluginType)).GetConfigurationPageUrl() : null))
        .ToList());

    [HttpPost]
    public async Task<IActionResult> Install(string systemName, bool installed)
    {
        await StoreHost.SetInstalledAsync(HttpContext.RequestServices, pluginService.GetPluginDescriptors().Single(d => d.SystemName == systemName), installed);
        return RedirectToRoute("HomePage");
    }

    public async Task<IActionResult> Checkout()
    {
        if (PaymentMethod is not { } method)
            return Content("No payment method is installed.");

        ViewBag.Description = await method.GetPaymentMethodDescriptionAsync();
        ViewBag.Fee = await method.GetAdditionalHandlingFeeAsync(Cart);
        ViewBag.ViewComponent = method.GetPublicViewComponent();
        return View(Cart);
    }

    [HttpPost]
    public async Task<IActionResult> Checkout(IFormCollection form)
    {
        var method = PaymentMethod;
        var customer = new Customer { FirstName = "Anna", LastName = "Rossi", Email = "anna.rossi@example.com" };
        await customers.InsertAsync(customer);
        var address = new Address { FirstName = "Anna", LastName = "Rossi", Email = customer.Email, Address1 = "Via Italia 2", City = "Biella", ZipPostalCode = "13900" };
        await addresses.InsertAsync(address);

        var result = await method.ProcessPaymentAsync(await method.GetPaymentInfoAsync(form));
        if (result.Errors.Any())
            return Content(string.Join("\n", result.Errors));
        var order = new Order
        {
            CustomerId = customer.Id,
            BillingAddressId = address.Id,
            CustomerCurrencyCode = "EUR",
            OrderTotal = Cart.Sum(item => item.UnitPrice * item.Quantity) + await method.GetAdditionalHandlingFeeAsync(Cart),
            PaymentStatus = result.NewPaymentStatus
        };
        await orderService.InsertOrderAsync(order);
        return await PostProcessAsync(method, order);
    }

    /// <summary>
    /// A redirection method sends the buyer away itself; otherwise the order is completed.
    /// </summary>
    private async Task<IActionResult> PostProcessAsync(IPaymentMethod method, Order order)
    {
        // The method is called whatever the order's payment status, whereas the host's payment
        // service returns without post-processing an order that is already paid.
        await method.PostProcessPaymentAsync(new PostProcessPaymentRequest { Order = order });
        return Response.Headers.Location.Count > 0 ? new EmptyResult() : RedirectToRoute("CheckoutCompleted", new { orderId = order.Id });
    }

    public async Task<IActionResult> Completed(int orderId) => View(await orderService.GetOrderByIdAsync(orderId));

    public async Task<IActionResult> OrderDetails(int orderId)
    {
        var order = await orderService.GetOrderByIdAsync(orderId);
        ViewBag.Notes = await orderService.GetOrderNotesByOrderIdAsync(orderId, displayToCustomer: true);
        ViewBag.CanRetry = PaymentMethod is { } method && order.PaymentStatus == Nop.Core.Domain.Payments.PaymentStatus.Pending && await method.CanRePostProcessPaymentAsync(order);
        return View(order);
    }

    [HttpPost]
    public async Task<IActionResult> Retry(int id) => await PostProcessAsync(PaymentMethod, await orderService.GetOrderByIdAsync(id));

    public async Task<IActionResult> AdminOrder(int id)
    {
        ViewBag.Notes = await orderService.GetOrderNotesByOrderIdAsync(id);
        return View(await orderService.GetOrderByIdAsync(id));
    }
}
