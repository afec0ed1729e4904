using Microsoft.AspNetCore.Mvc;
using Nop.Web.Framework.Components;

namespace Nop.Plugin.Payments.GestPay.Components
{
    /// <summary>
    /// Renders the payment info view shown when the customer chooses this payment method at
    /// checkout.
    /// </summary>
    [ViewComponent(Name = "PaymentGestPay")]
    public class PaymentGestPayViewComponent : NopViewComponent
    {
        public IViewComponentResult Invoke()
        {
            return View("~/Plugins/Payments.GestPay/Views/PaymentInfo.cshtml");
        }
    }
}
