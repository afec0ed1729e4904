/*
 * Backs the plugin's admin configuration page and the two return points from the payment gateway.
 * Both Configure actions share the injected settings object: GET copies it into a
 * ConfigurationModel, and POST writes the form back into it and persists it. The sandbox option
 * depends on ILicenseValidator; without a valid key the sandbox is forced on and its control is
 * disabled. ServerToServer and ServerToClient both load the active GestPay processor and pass
 * query parameter "b" to EndTransactionAsync. The first only logs a TransactionException and
 * answers with an empty body; the second redirects according to the outcome.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Nop.Core;
using Nop.Plugin.Payments.GestPay.Infrastructure;
using Nop.Plugin.Payments.GestPay.Models;
using Nop.Services.Configuration;
using Nop.Services.Logging;
using Nop.Services.Payments;
using Nop.Web.Framework;
using Nop.Web.Framework.Controllers;
using Nop.Web.Framework.Mvc.Filters;

namespace Nop.Plugin.Payments.GestPay.Controllers
{
    public class PaymentGestPayController : BasePaymentController
    {
        private readonly ISettingService _settingService;
        private readonly IPaymentPluginManager _paymentPluginManager;
        private readonly ILogger _logger;
        private readonly ILicenseValidator _licenseValidator;
        /// <summary>
        /// The same instance is read by GET and changed in place by POST, so POST's assignments are
        /// visible before and after SaveSetting.
        /// </summary>
        private readonly GestPayPaymentSettings _gestPayPaymentSettings;

        public PaymentGestPayController(ISettingService settingService,
            IPaymentPluginManager paymentPluginManager,
            ILogger logger,
            GestPayPaymentSettings gestPayPaymentSettings,
            ILicenseValidator licenseValidator)
        {
            _settingService = settingService;
            _paymentPluginManager = paymentPluginManager;
            _logger = logger;
            _gestPayPaymentSettings = gestPayPaymentSettings;
            _licenseValidator = licenseValidator;
        }

        [AuthorizeAdmin]
        [Area(AreaNames.Admin)]
        public IActionResult Configure()
        {
            var model = new ConfigurationModel
            {
                LicenseKey = _gestPayPaymentSettings.LicenseKey
            };

            // UseSandboxEnabled tells the view whether the sandbox checkbox may be changed. With
            // an invalid key, the view shows sandbox on and locked, whatever value is stored.
            if (_licenseValidator.IsValid(_gestPayPaymentSettings.LicenseKey))
            {
                model.UseSandbox = _gestPayPaymentSettings.UseSandbox;
                model.UseSandboxEnabled = true;
            }
            else
            {
                model.UseSandbox = true;
                model.UseSandboxEnabled = false;
            }

            model.AdditionalFee = _gestPayPaymentSettings.AdditionalFee;
            model.AdditionalFeePercentage = _gestPayPaymentSettings.AdditionalFeePercentage;
            model.ShopID = _gestPayPaymentSettings.ShopID;
            model.ApiKey = _gestPayPaymentSettings.ApiKey;

            return View("~/Plugins/Payments.GestPay/Views/Configure.cshtml", model);
        }

        [HttpPost]
        [AuthorizeAdmin]
        [Area(AreaNames.Admin)]
        [AdminAntiForgery]
        public IActionResult Configure(ConfigurationModel model)
        {
            // This falls back to the GET action, which rebuilds the model from the stored
            // settings, so the posted values are not shown again.
            if (!ModelState.IsValid)
                return Configure();

            // The key is stored first because the check below must validate the newly posted key,
            // not the previously saved one.
            _gestPayPaymentSettings.LicenseKey = model.LicenseKey;

            if (_licenseValidator.IsValid(_gestPayPaymentSettings.LicenseKey))
            {
                _gestPayPaymentSettings.UseSandbox = model.UseSandbox;
                model.UseSandboxEnabled = true;
            }
            else
            {
                // The posted UseSandbox is ignored here. For example, posting UseSandbox=false
                // with an empty key on a non-local request still saves true.
                _gestPayPaymentSettings.UseSandbox = true;
                model.UseSandbox = true;
                model.UseSandboxEnabled = false;
            }

            _gestPayPaymentSettings.AdditionalFee = model.AdditionalFee;
            _gestPayPaymentSettings.AdditionalFeePercentage = model.AdditionalFeePercentage;
            _gestPayPaymentSettings.ShopID = model.ShopID;
            _gestPayPaymentSettings.ApiKey = model.ApiKey;

            // Until this call, the assignments above exist only in the in-memory settings object.
            _settingService.SaveSetting(_gestPayPaymentSettings);

            return View("~/Plugins/Payments.GestPay/Views/Configure.cshtml", model);
        }

        public IActionResult PaymentInfo()
        {
            return View("~/Plugins/Payments.GestPay/Views/PaymentInfo.cshtml");
        }

        /// <summary>
        /// Callback from the gateway's server. Query parameter "b" carries the encrypted result
        /// handed to EndTransactionAsync. Failures are only logged, and an empty body is always
        /// returned.
        /// </summary>
        public async Task<ActionResult> ServerToServer()
        {
            // The pattern match fails when no plugin is found or the plugin is another type. An
            // inactive plugin also throws, so the gateway gets an error instead of the empty
            // response.
            if (!(_paymentPluginManager.LoadPluginBySystemName(GestPayPaymentProcessor.SystemName) is GestPayPaymentProcessor processor) ||
                !_paymentPluginManager.IsPluginActive(processor))
                throw new NopException("GestPay module cannot be loaded");

            try
            {
                await processor.EndTransactionAsync(Request.Query["b"]);
            }
            catch (TransactionException exception)
            {
                // Only TransactionException is caught; any other exception propagates out of the
                // action.
                _logger.Error($"GestPay ERROR for order #{exception.OrderId}: {exception.Message}");
            }

            return Content("");
        }

        /// <summary>
        /// Customer's return from the gateway, using the same "b" parameter.
        /// Success leads to the checkout completed page, anything else to the order details page
        /// for the same order.
        /// </summary>
        public async Task<IActionResult> ServerToClient()
        {
            if (!(_paymentPluginManager.LoadPluginBySystemName(GestPayPaymentProcessor.SystemName) is GestPayPaymentProcessor processor) ||
                !_paymentPluginManager.IsPluginActive(processor))
                throw new NopException("GestPay module cannot be loaded");

            try
            {
                // The order id returned on success selects the checkout completed page. A
                // TransactionException carries its own OrderId for the details page.
                var orderId = await processor.EndTransactionAsync(Request.Query["b"]);
                //order completed
                return RedirectToRoute("CheckoutCompleted", new { orderId });
            }
            catch (TransactionException exception)
            {
                //order not completed
                return RedirectToRoute("OrderDetails", new { orderId = exception.OrderId });
            }
        }

        public IActionResult CancelOrder(IFormCollection form)
        {
            // The posted form is not read; the customer always goes to the home page.
            return RedirectToRoute("HomePage");
        }
    }
}
