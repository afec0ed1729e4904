using Microsoft.AspNetCore.Mvc;
using Nop.Web.Framework.Components;

namespace Nop.Plugin.Payments.GestPay.Components
{
    /// <summary>
    /// Represents the view component to display payment info in public store
    /// </summary>
    [ViewComponent(Name = "PaymentGestPay")]
    public class PaymentGestPayViewComponent : NopViewComponent
    {
        /// <summary>
        /// Invoke the view component
        /// </summary>
        /// <returns>View component result</returns>
        public IViewComponentResult Invoke()
        {
            //render plugin view instead of default
            return View("~/Plugins/Payments.GestPay/Views/PaymentInfo.cshtml");
        }
    }
}
