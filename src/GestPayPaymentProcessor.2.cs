/*
 * Implements a redirect-style payment method for the platform: the customer is sent to a hosted
 * payment page, and the order is settled when the gateway reports back. PostProcessPayment
 * resolves the shop ID for the request's domain, has the gateway's SOAP service encrypt the total,
 * currency and order GUID, then redirects with that encrypted string. EndTransaction decrypts a
 * result string using the same shop ID resolution and finds the order by the GUID it carries. For
 * server-to-server calls it also writes order notes and marks the order paid. Sandbox or live
 * endpoints for both paths come from GetUrl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Nop.Core;
using Nop.Core.Domain.Orders;
using Nop.Core.Domain.Payments;
using Nop.Plugin.Payments.GestPay.GestPayService;
using Nop.Plugin.Payments.GestPay.Infrastructure;
using Nop.Services.Configuration;
using Nop.Services.Localization;
using Nop.Services.Orders;
using Nop.Services.Payments;
using Nop.Services.Plugins;

namespace Nop.Plugin.Payments.GestPay
{
    /// <summary>
    /// GestPay payment processor
    /// </summary>
    public class GestPayPaymentProcessor : BasePlugin, IPaymentMethod
    {
        #region Fields

        public const string SystemName = "Payments.GestPay";

        private readonly GestPayPaymentSettings _gestPayPaymentSettings;
        private readonly ISettingService _settingService;
        private readonly IOrderService _orderService;
        private readonly IOrderProcessingService _orderProcessingService;
        private readonly IPaymentService _paymentService;
        private readonly ILocalizationService _localizationService;
        private readonly IWebHelper _webHelper;
        private readonly IHttpContextAccessor _httpContextAccessor;
        /// <summary>
        /// Used only by GetUrl, where a key that fails validation forces the sandbox endpoints.
        /// </summary>
        private readonly ILicenseValidator _licenseValidator;

        #endregion

        #region Ctor
        public GestPayPaymentProcessor(GestPayPaymentSettings gestPayPaymentSettings, 
            ISettingService settingService,
            IOrderService orderService,
            IOrderProcessingService orderProcessingService,
            IPaymentService paymentService,
            ILocalizationService localizationService,
            IWebHelper webHelper,
            IHttpContextAccessor httpContextAccessor,
            ILicenseValidator licenseValidator)
        {
            _gestPayPaymentSettings = gestPayPaymentSettings;
            _settingService = settingService;
            _orderService = orderService;
            _orderProcessingService = orderProcessingService;
            _paymentService = paymentService;
            _localizationService = localizationService;
            _webHelper = webHelper;
            _httpContextAccessor = httpContextAccessor;
            _licenseValidator = licenseValidator;
        }
        #endregion

        #region Utilities

        /// <summary>
        /// Selects which endpoint GetUrl returns: the SOAP encrypt/decrypt service or the hosted
        /// payment page the customer is redirected to.
        /// </summary>
        private enum GestPayUrl
        {
            Service,
            Pos
        }

        private string GetUrl(GestPayUrl gestPayUrl)
        {
            // Sandbox is chosen when the setting asks for it or when the license key fails
            // validation, so an invalid key keeps the store on test endpoints even with UseSandbox
            // off.
            var useSandbox = _gestPayPaymentSettings.UseSandbox || !_licenseValidator.IsValid(_gestPayPaymentSettings.LicenseKey);

            switch (gestPayUrl)
            {
                case GestPayUrl.Service:
                    return useSandbox ? "https://testecomm.sella.it/gestpay/gestpayws/WSCryptDecrypt.asmx" :
                        "https://ecomms2s.sella.it/gestpay/gestpayws/WSCryptDecrypt.asmx";
                case GestPayUrl.Pos:
                    return useSandbox ? "https://testecomm.sella.it/pagam/pagam.aspx" :
                        "https://ecomm.sella.it/pagam/pagam.aspx";

                // Reached only for a value cast outside the two enum members.
                default: throw new InvalidOperationException("No valid GestPay Service URL found");
            }


        }

        /// <summary>
        /// A new client is built on each call and bound to the endpoint current at that moment, so
        /// a change to UseSandbox or the license key applies from the next request.
        /// </summary>
        private WSCryptDecryptSoapClient GetGestPayService()
        {
            // Transport security requires an https address, which both service URLs are.
            var binding = new BasicHttpBinding
            {
                Security = { Mode = BasicHttpSecurityMode.Transport }
            };
            var endpointAddress = new EndpointAddress(GetUrl(GestPayUrl.Service));
            return new WSCryptDecryptSoapClient(binding, endpointAddress);
        }

        /// <summary>
        /// Maps the order's currency code to the numeric currency value sent to the gateway;
        /// matching ignores case and surrounding spaces, so " usd " gives "1". A null code makes
        /// Trim throw.
        /// </summary>
        private string GetCurrencyCode(string nopCurrencyCode)
        {
            switch (nopCurrencyCode.Trim().ToUpper())
            {
                case "EUR":
                    return "242";
                case "USD":
                    return "1";
                case "GBP":
                    return "2";
                case "JPY":
                    return "71";
                case "HKD":
                    return "103";
                case "CHF":
                    return "3";
            }

            // Any currency not listed falls back to the same value as EUR instead of raising an
            // error.
            return "242";
        }

        private string GetCurrentShopId()
        {
            // Lines are split on "\n"; every ShopID is trimmed, which drops the "\r" left by
            // Windows line endings.
            var configShopIds = _gestPayPaymentSettings.ShopID.Split("\n").Where(x => x.Trim() != string.Empty).ToList();
            // Keyed by lower-cased domain, with the empty string as the key for a bare ID; a
            // repeated domain or a second bare ID makes Add throw.
            var ShopIDs = new Dictionary<string, string>();

            foreach (var id in configShopIds)
            {
                var domain = string.Empty;
                var shopID = id.Trim();

                if (id.Contains(","))
                {
                    // Only the first two comma-separated parts are read; anything after a second
                    // comma is ignored.
                    domain = id.Split(",")[0].Trim().ToLowerInvariant();
                    shopID = id.Split(",")[1].Trim();
                }

                ShopIDs.Add(domain, shopID);
            }

            // The first configured entry is the default; an empty setting makes First throw
            // InvalidOperationException.
            var currentShopId = ShopIDs.First().Value;

            // With a single entry, or for a local request, host matching is skipped and the
            // default is used.
            if (ShopIDs.Count < 2 || _webHelper.IsLocalRequest(_httpContextAccessor.HttpContext.Request))
                return currentShopId;

            var host = _httpContextAccessor.HttpContext.Request.Host.Host.ToLowerInvariant();
            // Captures the last two dot-separated labels of the host, so "shop.example.com" gives
            // "example.com"; a host with no dot does not match and keeps the default.
            var domainRegex = new Regex(@"(?<domain>[^\.]+\.[^\.]+)$");

            if (domainRegex.IsMatch(host))
            {
                var root = domainRegex.Match(host).Groups["domain"].Value;
                // A root domain not present in the setting keeps the first entry's ID.
                if (ShopIDs.TryGetValue(root, out var rootShopId))
                    currentShopId = rootShopId;
            }

            return currentShopId;

        }
        #endregion

        #region Methods

        /// <summary>
        /// Applies the gateway's encrypted result to its order and returns an empty string on
        /// success or an error text otherwise; orderId is 0 when no order could be matched. With
        /// serverToServer false nothing is written, and the call only reports the outcome.
        /// </summary>
        public string EndTransaction(string b, bool serverToServer, out int orderId)
        {
            string shopID = GetCurrentShopId();

            Order order;
            var orderGuid = Guid.Empty;

            var service = GetGestPayService();
            // Decrypt sits outside the try block, so a service failure propagates to the caller
            // instead of being reported as a missing order.
            var result = service.Decrypt(shopID, b);
            try
            {
                // ShopTransactionID holds the order GUID that PostProcessPayment sent as
                // shopTransactionId. A missing element, a malformed GUID or an unknown order (a
                // null order makes order.Id throw) all land in the catch.
                orderGuid = new Guid(result.Descendants("ShopTransactionID").Single().Value);
                order = _orderService.GetOrderByGuid(orderGuid);
                orderId = order.Id;
            }
            catch
            {
                orderId = 0;
                // The message carries the parsed GUID when only the lookup failed, and
                // Guid.Empty's text when parsing itself failed.
                return $"<{orderGuid}> Order not found";
            }

            var transactionOk = result.Descendants("TransactionResult").Single().Value.ToUpper();

            // The comparison ignores case and surrounding whitespace, so " ok " counts as success.
            if (transactionOk.Trim().ToUpper() == "OK")
            {
                if (serverToServer)
                {
                    // The bank transaction ID is kept as a private note on every successful
                    // server-to-server call, even when the order is not marked paid below.
                    var authorCode = result.Descendants("BankTransactionID").Single().Value;

                    order.OrderNotes.Add(new OrderNote
                    {
                        Note = "GestPay proccessed with authorization code: " + authorCode,
                        DisplayToCustomer = false,
                        CreatedOnUtc = DateTime.UtcNow
                    });
                    _orderService.UpdateOrder(order);

                    // Whether the order may be marked paid is left to the order processing
                    // service; when it refuses, only the note above is kept.
                    if (_orderProcessingService.CanMarkOrderAsPaid(order))
                    {
                        // The authorization ID is stored and persisted before MarkOrderAsPaid
                        // runs, so the order already holds it at that point.
                        order.AuthorizationTransactionId = authorCode;
                        _orderService.UpdateOrder(order);
                        _orderProcessingService.MarkOrderAsPaid(order);
                    }
                }

                return string.Empty;
            }
            else
            {
                // Both error elements must appear exactly once or Single throws; the returned text
                // has the form "code - description".
                var errorCode = result.Descendants("ErrorCode").Single().Value;
                var errorDescription = result.Descendants("ErrorDescription").Single().Value;
                var errorResult = errorCode + " - " + errorDescription;

                if (serverToServer)
                {
                    // Unlike the success note, the error note is shown to the customer.
                    order.OrderNotes.Add(new OrderNote
                    {
                        Note = "GestPay error: " + errorResult,
                        DisplayToCustomer = true,
                        CreatedOnUtc = DateTime.UtcNow
                    });
                    _orderService.UpdateOrder(order);
                }

                return errorResult;
            }
        }

        /// <summary>
        /// Process a payment
        /// </summary>
        /// <param name="processPaymentRequest">Payment info required for an order processing</param>
        /// <returns>Process payment result</returns>
        public ProcessPaymentResult ProcessPayment(ProcessPaymentRequest processPaymentRequest)
        {
            // No money moves here; the order stays Pending until the gateway's result is applied
            // in EndTransaction.
            var result = new ProcessPaymentResult { NewPaymentStatus = PaymentStatus.Pending };
            return result;
        }

        /// <summary>
        /// Post process payment (used by payment gateways that require redirecting to a third-party URL)
        /// </summary>
        /// <param name="postProcessPaymentRequest">Payment info required for an order processing</param>
        public void PostProcessPayment(PostProcessPaymentRequest postProcessPaymentRequest)
        {
            // Resolved the same way as in EndTransaction, so the string later decrypted there uses
            // this shop ID for the same domain.
            string shopID = GetCurrentShopId();

            var currency = GetCurrencyCode(postProcessPaymentRequest.Order.CustomerCurrencyCode);

            var service = GetGestPayService();
            // The amount gets two decimals and any comma becomes a dot, so 1234.5 is sent as
            // "1234.50" under any culture, since "0.00" adds no group separators. The order GUID
            // goes in as the transaction ID that EndTransaction later reads back; the optional
            // fields are null.
            var encryptResult = service.Encrypt(shopID, currency, postProcessPaymentRequest.Order.OrderTotal.ToString("0.00").Replace(',', '.'), postProcessPaymentRequest.Order.OrderGuid.ToString(), null, null, null, null, null, null, null, null);
            
            // This check upper-cases but does not trim, unlike the check in EndTransaction.
            var transactionOk = encryptResult.Descendants("TransactionResult").Single().Value.ToUpper();

            if (transactionOk == "OK")
            {
                var encryptedString = encryptResult.Descendants("CryptDecryptString").Single().Value;

                var posUrl = GetUrl(GestPayUrl.Pos);

                // Non-permanent redirect to the payment page, passing the shop ID as a and the
                // encrypted payload as b.
                _httpContextAccessor.HttpContext.Response.Redirect(posUrl + $"?a={shopID}&b={encryptedString}", false);
            }
            else
            {
                // int.Parse requires a numeric error code; a non-numeric one throws
                // FormatException before the message is built.
                var errorCode = int.Parse(encryptResult.Descendants("ErrorCode").Single().Value);
                var errorDescription = encryptResult.Descendants("ErrorDescription").Single().Value;

                var message = $"{errorCode} - {errorDescription}";

                // Throwing skips the redirect, and the exception text has the form "code -
                // description".
                throw new Exception(message);
            }
        }

        /// <summary>
        /// Gets additional handling fee
        /// </summary>
        /// <param name="cart">Shoping cart</param>
        /// <returns>Additional handling fee</returns>
        public decimal GetAdditionalHandlingFee(IList<ShoppingCartItem> cart)
        {
            // AdditionalFeePercentage decides whether AdditionalFee is a fixed amount or a
            // percentage; the calculation itself belongs to the payment service.
            var result = _paymentService.CalculateAdditionalFee(cart,
                _gestPayPaymentSettings.AdditionalFee, _gestPayPaymentSettings.AdditionalFeePercentage);
            return result;
        }

        /// <summary>
        /// Captures payment
        /// </summary>
        /// <param name="capturePaymentRequest">Capture payment request</param>
        /// <returns>Capture payment result</returns>
        public CapturePaymentResult Capture(CapturePaymentRequest capturePaymentRequest)
        {
            var result = new CapturePaymentResult();
            // Capture, Refund, Void and both recurring methods return a result holding a single
            // error, in line with the Support properties below that report false.
            result.Errors.Add("Capture method not supported");
            return result;
        }

        /// <summary>
        /// Refunds a payment
        /// </summary>
        /// <param name="refundPaymentRequest">Request</param>
        /// <returns>Result</returns>
        public RefundPaymentResult Refund(RefundPaymentRequest refundPaymentRequest)
        {
            var result = new RefundPaymentResult();
            result.Errors.Add("Refund method not supported");
            return result;
        }

        /// <summary>
        /// Voids a payment
        /// </summary>
        /// <param name="voidPaymentRequest">Request</param>
        /// <returns>Result</returns>
        public VoidPaymentResult Void(VoidPaymentRequest voidPaymentRequest)
        {
            var result = new VoidPaymentResult();
            result.Errors.Add("Void method not supported");
            return result;
        }

        /// <summary>
        /// Process recurring payment
        /// </summary>
        /// <param name="processPaymentRequest">Payment info required for an order processing</param>
        /// <returns>Process payment result</returns>
        public ProcessPaymentResult ProcessRecurringPayment(ProcessPaymentRequest processPaymentRequest)
        {
            var result = new ProcessPaymentResult();
            result.Errors.Add("Recurring payment not supported");
            return result;
        }

        /// <summary>
        /// Cancels a recurring payment
        /// </summary>
        /// <param name="cancelPaymentRequest">Request</param>
        /// <returns>Result</returns>
        public CancelRecurringPaymentResult CancelRecurringPayment(CancelRecurringPaymentRequest cancelPaymentRequest)
        {
            var result = new CancelRecurringPaymentResult();
            result.Errors.Add("Recurring payment not supported");
            return result;
        }

        /// <summary>
        /// Gets a value indicating whether customers can complete a payment after order is placed but not completed (for redirection payment methods)
        /// </summary>
        /// <param name="order">Order</param>
        /// <returns>Result</returns>
        public bool CanRePostProcessPayment(Order order)
        {
            if (order == null)
                throw new ArgumentNullException(nameof(order));

            //let's ensure that at least 1 minute passed after order is placed
            if ((DateTime.UtcNow - order.CreatedOnUtc).TotalMinutes < 1)
                return false;

            return true;
        }

        /// <summary>
        /// Validate payment form
        /// </summary>
        /// <param name="form">The parsed form values</param>
        /// <returns>List of validating errors</returns>
        public IList<string> ValidatePaymentForm(IFormCollection form)
        {
            // No payment form fields are collected here, so there is nothing to validate.
            return new List<string>();
        }

        /// <summary>
        /// Hides the plugin.
        /// </summary>
        /// <param name="cart">The shopping cart.</param>
        /// <returns><c>true</c> if plugin should be hidden; <c>false</c> otherwise.</returns>
        public bool HidePaymentMethod(IList<ShoppingCartItem> cart)
        {
            return false;
        }

        public override string GetConfigurationPageUrl()
        {
            // The path must stay equal to the Configure route registered in RouteProvider.
            return $"{_webHelper.GetStoreLocation()}Admin/PaymentGestPay/Configure";
        }

        /// <summary>
        /// Get payment information
        /// </summary>
        /// <param name="form">The parsed form values</param>
        /// <returns>Payment info holder</returns>
        public ProcessPaymentRequest GetPaymentInfo(IFormCollection form)
        {
            // Returns an empty request, as the redirect flow gathers no payment data before the
            // order is placed.
            return new ProcessPaymentRequest();
        }

        /// <summary>
        /// Get the name of the view component for displaying a payment info
        /// </summary>
        /// <returns>View component name</returns>
        public string GetPublicViewComponentName()
        {
            return "PaymentGestPay";
        }

        /// <summary>
        /// Install the plugin
        /// </summary>
        public override void Install()
        {
            //settings
            var settings = new GestPayPaymentSettings()
            {
                UseSandbox = true
            };
            // New installs start in sandbox mode; the other settings keep their defaults.
            _settingService.SaveSetting(settings);

            //locales
            _localizationService.AddOrUpdatePluginLocaleResource("Plugins.Payments.GestPay.Fields.RedirectionTip", "You will be redirected to GestPay site to complete the order.");
            _localizationService.AddOrUpdatePluginLocaleResource("Plugins.Payments.GestPay.Fields.LicenseKey", "License keys");
            _localizationService.AddOrUpdatePluginLocaleResource("Plugins.Payments.GestPay.Fields.LicenseKey.Hint", "Enter your license keys, each on a different line");
            _localizationService.AddOrUpdatePluginLocaleResource("Plugins.Payments.GestPay.Fields.UseSandbox", "Use Sandbox");
            _localizationService.AddOrUpdatePluginLocaleResource("Plugins.Payments.GestPay.Fields.UseSandbox.Hint", "Check to enable Sandbox (testing environment).");
            _localizationService.AddOrUpdatePluginLocaleResource("Plugins.Payments.GestPay.Fields.AdditionalFee", "Additional fee");
            _localizationService.AddOrUpdatePluginLocaleResource("Plugins.Payments.GestPay.Fields.AdditionalFee.Hint", "Enter additional fee to charge your customers.");
            _localizationService.AddOrUpdatePluginLocaleResource("Plugins.Payments.GestPay.Fields.AdditionalFeePercentage", "Additional fee. Use percentage");
            _localizationService.AddOrUpdatePluginLocaleResource("Plugins.Payments.GestPay.Fields.AdditionalFeePercentage.Hint", "Determines whether to apply a percentage additional fee to the order total. If not enabled, a fixed value is used.");
            _localizationService.AddOrUpdatePluginLocaleResource("Plugins.Payments.GestPay.Fields.ShopID", "GestPay ShopID(s)");
            _localizationService.AddOrUpdatePluginLocaleResource("Plugins.Payments.GestPay.Fields.ShopID.Hint", "Specify GestPay ShopID. If your are runnine your shop on a multi-domain environment, enter each ShopID on a different line using a comma separator betweeen the domain name and the ShopID: mydomain.com,ShopID");

            // The key uses the spelling "GesyPay"; Uninstall and PaymentMethodDescription use the
            // same spelling, so all three must change together.
            _localizationService.AddOrUpdatePluginLocaleResource("Plugins.Payments.GesyPay.PaymentMethodDescription", "You will be redirected to GestPay site to complete the payment");

            base.Install();
        }

        /// <summary>
        /// Uninstall the plugin
        /// </summary>
        public override void Uninstall()
        {
            //settings
            _settingService.DeleteSetting<GestPayPaymentSettings>();

            //locales
            _localizationService.DeletePluginLocaleResource("Plugins.Payments.GestPay.Fields.RedirectionTip");
            _localizationService.DeletePluginLocaleResource("Plugins.Payments.GestPay.Fields.LicenseKey");
            _localizationService.DeletePluginLocaleResource("Plugins.Payments.GestPay.Fields.LicenseKey.Hint");
            _localizationService.DeletePluginLocaleResource("Plugins.Payments.GestPay.Fields.UseSandbox");
            _localizationService.DeletePluginLocaleResource("Plugins.Payments.GestPay.Fields.UseSandbox.Hint");
            _localizationService.DeletePluginLocaleResource("Plugins.Payments.GestPay.Fields.AdditionalFee");
            _localizationService.DeletePluginLocaleResource("Plugins.Payments.GestPay.Fields.AdditionalFee.Hint");
            _localizationService.DeletePluginLocaleResource("Plugins.Payments.GestPay.Fields.AdditionalFeePercentage");
            _localizationService.DeletePluginLocaleResource("Plugins.Payments.GestPay.Fields.AdditionalFeePercentage.Hint");
            _localizationService.DeletePluginLocaleResource("Plugins.Payments.GestPay.Fields.ShopID");
            _localizationService.DeletePluginLocaleResource("Plugins.Payments.GestPay.Fields.ShopID.Hint");

            _localizationService.DeletePluginLocaleResource("Plugins.Payments.GesyPay.PaymentMethodDescription");

            base.Uninstall();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether capture is supported
        /// </summary>
        public bool SupportCapture => false;

        /// <summary>
        /// Gets a value indicating whether partial refund is supported
        /// </summary>
        public bool SupportPartiallyRefund => false;

        /// <summary>
        /// Gets a value indicating whether refund is supported
        /// </summary>
        public bool SupportRefund => false;

        /// <summary>
        /// Gets a value indicating whether void is supported
        /// </summary>
        public bool SupportVoid => false;

        /// <summary>
        /// Gets a recurring payment type of payment method
        /// </summary>
        public RecurringPaymentType RecurringPaymentType => RecurringPaymentType.NotSupported;

        /// <summary>
        /// Gets a payment method type
        /// </summary>
        public PaymentMethodType PaymentMethodType => PaymentMethodType.Redirection;

        /// <summary>
        /// Gets a value indicating whether we should display a payment information page for this plugin
        /// </summary>
        public bool SkipPaymentInfo => false;

        /// <summary>
        /// Gets a payment method description that will be displayed on checkout pages in the public store
        /// </summary>
        public string PaymentMethodDescription => _localizationService.GetResource("Plugins.Payments.GesyPay.PaymentMethodDescription");
        #endregion
    }
}
