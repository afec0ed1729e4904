/*
 * Registers five fixed URL paths, each mapped to an action of the PaymentGestPay controller: the
 * admin configuration page, the payment info view, the two gateway return endpoints and order
 * cancellation.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;
using Nop.Web.Framework.Mvc.Routing;

namespace Nop.Plugin.Payments.GestPay
{
    public class RouteProvider : IRouteProvider
    {
        public void RegisterRoutes(IRouteBuilder routeBuilder)
        {
            // This path must stay equal to the one GetConfigurationPageUrl builds, or the admin
            // configuration link will not resolve.
            routeBuilder.MapRoute("Plugin.Payments.GestPay.Configure", "Admin/PaymentGestPay/Configure",
                new { controller = "PaymentGestPay", action = "Configure" });

            routeBuilder.MapRoute("Plugin.Payments.GestPay.PaymentInfo", "Plugins/PaymentGestPay/PaymentInfo",
                new { controller = "PaymentGestPay", action = "PaymentInfo" });

            // The ServerToServer and ServerToClient routes are the bank's return endpoints, which
            // both hand its result to EndTransactionAsync.
            routeBuilder.MapRoute("Plugin.Payments.GestPay.ServerToServer", "Plugins/PaymentGestPay/ServerToServer",
                new { controller = "PaymentGestPay", action = "ServerToServer" });

            routeBuilder.MapRoute("Plugin.Payments.GestPay.ServerToClient", "Plugins/PaymentGestPay/ServerToClient",
                new { controller = "PaymentGestPay", action = "ServerToClient" });

            routeBuilder.MapRoute("Plugin.Payments.GestPay.CancelOrder", "Plugins/PaymentGestPay/CancelOrder",
                new { controller = "PaymentGestPay", action = "CancelOrder" });
        }

        public int Priority => 0;
    }
}
