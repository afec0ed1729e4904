using Microsoft.AspNetCore.Http;
using Nop.Core;
using Nop.Core.Domain.Common;
using Nop.Core.Domain.Directory;
using Nop.Core.Domain.Orders;
using Nop.Plugin.Payments.GestPay.GestPayService;
using Nop.Plugin.Payments.GestPay.Infrastructure;
using Nop.Services.Common;
using Nop.Services.Configuration;
using Nop.Services.Customers;
using Nop.Services.Directory;
using Nop.Services.Localization;
using Nop.Services.Orders;
using Nop.Services.Payments;
using Nop.Services.Plugins;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Nop.Plugin.Payments.GestPay
{
    /// <summary>
    /// Represents the GestPay payment processor.
    /// </summary>
    public class GestPayPaymentProcessor : BasePlugin, IPaymentMethod
    {
        #region Constants

        /// <summary>
        /// Plugin system name
        /// </summary>
        public const string SystemName = "Payments.GestPay";
        #endregion

        #region Fields

        private readonly GestPayPaymentSettings _gestPayPaymentSettings;
        private readonly ISettingService _settingService;
        private readonly IOrderService _orderService;
        private readonly IOrderProcessingService _orderProcessingService;
        private readonly IOrderTotalCalculationService _orderTotalCalculationService;
        private readonly IAddressService _addressService;
        private readonly IStateProvinceService _stateProvinceService;
        private readonly ICustomerService _customerService;
        private readonly ICountryService _countryService;
        private readonly IPluginService _pluginService;
        private readonly ILocalizationService _localizationService;
        private readonly IWebHelper _webHelper;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly ILicenseValidator _licenseValidator;

        #endregion

        #region Ctor

        public GestPayPaymentProcessor(GestPayPaymentSettings gestPayPaymentSettings,
            ISettingService settingService,
            IOrderService orderService,
            IOrderProcessingService orderProcessingService,
            ILocalizationService localizationService,
            IWebHelper webHelper,
            IHttpContextAccessor httpContextAccessor,
            ILicenseValidator licenseValidator,
            IOrderTotalCalculationService orderTotalCalculationService,
            IAddressService addressService,
            IStateProvinceService stateProvinceService,
            ICustomerService customerService,
            ICountryService countryService,
            IPluginService pluginService)
        {
            _gestPayPaymentSettings = gestPayPaymentSettings;
            _settingService = settingService;
            _orderService = orderService;
            _orderProcessingService = orderProcessingService;
            _localizationService = localizationService;
            _webHelper = webHelper;
            _httpContextAccessor = httpContextAccessor;
            _licenseValidator = licenseValidator;
            _orderTotalCalculationService = orderTotalCalculationService;
            _addressService = addressService;
            _stateProvinceService = stateProvinceService;
            _customerService = customerService;
            _countryService = countryService;
            _pluginService = pluginService;
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Gets the PostBack URI for specified URL type
        /// </summary>
        /// <param name="gestPayUrl">GestPay URL type</param>
        /// <returns>URL for a current server type</returns>
        private string GetUrl(GestPayUrl gestPayUrl)
        {
            // Sandbox hosts are used when sandbox mode is on or when the license key fails
            // validation, so only a valid license with sandbox off reaches production. The service
            // and payment page both read this flag, so they always target the same environment.
            var isDevelopmentArea = _gestPayPaymentSettings.UseSandbox || !_licenseValidator.IsValid(_gestPayPaymentSettings.LicenseKey);

            // Any value other than Service or Pos throws.
            return gestPayUrl switch
            {
                //service
                GestPayUrl.Service => isDevelopmentArea
                    ? "https://sandbox.gestpay.net/gestpay/gestpayws/WSCryptDecrypt.asmx"
                    : "https://ecomms2s.sella.it/gestpay/gestpayws/WSCryptDecrypt.asmx",

                //pos
                GestPayUrl.Pos => isDevelopmentArea
                    ? "https://sandbox.gestpay.net/pagam/pagam.aspx"
                    : "https://ecomm.sella.it/pagam/pagam.aspx",

                _ => throw new InvalidOperationException("No valid GestPay Service URL found")
            };
        }

        /// <summary>
        /// A new client is built per call, with the endpoint taken from GetUrl at that moment.
        /// </summary>
        private WSCryptDecryptSoapClient GetGestPayService()
        {
            // Transport security makes the binding use HTTPS, which every GetUrl address requires;
            // a BasicHttpBinding without it rejects the https scheme.
            var binding = new BasicHttpBinding();
            binding.Security.Mode = BasicHttpSecurityMode.Transport;

            var endpoint = new EndpointAddress(GetUrl(GestPayUrl.Service));
            return new WSCryptDecryptSoapClient(binding, endpoint);
        }

        /// <summary>
        /// Maps the store currency code to the uicCode value sent to GestPay. Input is trimmed and
        /// upper-cased, so " usd" maps like "USD". Any code not listed gets "242", so an unlisted
        /// currency is never rejected here. A null code throws from Trim.
        /// </summary>
        private string GetCurrencyCode(string nopCurrencyCode)
        {
            return nopCurrencyCode.Trim().ToUpper() switch
            {
                "USD" => "1",
                "GBP" => "2",
                "JPY" => "71",
                "HKD" => "103",
                "CHF" => "3",
                _ => "242",
            };
        }

        /// <returns>Id of the order</returns>
        public async Task<int> EndTransactionAsync(string b)
        {
            //get settings
            var shopId = _gestPayPaymentSettings.ShopID;
            // Decrypts the string returned from the GestPay page and finds the order by GUID. On
            // OK it returns the order id, marking the order paid only if it is still Pending. Any
            // other result adds a customer-visible note to a Pending order and throws
            // TransactionException with the order id.
            var apiKey = _gestPayPaymentSettings.ApiKey;
            // Declared outside the try so the catch can put it in the message; if parsing fails it
            // still holds Guid.Empty.
            Guid orderGuid = Guid.Empty;

            var service = GetGestPayService();
            var response = await service.DecryptAsync(new DecryptRequest
            (
                shopId,
                b,
                apiKey
            ));

            //get order ID
            Order order;
            try
            {
                // ShopTransactionID echoes the shopTransactionId sent by PostProcessPaymentAsync,
                // which is the order GUID. A missing node, non-GUID text or an unknown order throws
                // here and is rethrown as TransactionException.
                orderGuid = new Guid(response.DecryptResult.SelectSingleNode("ShopTransactionID").InnerText);
                order = await _orderService.GetOrderByGuidAsync(orderGuid) ?? throw new NopException("No order has this GUID");
            }
            catch (Exception exception)
            {
                // Uses the message-only constructor, so OrderId stays 0 because no order was
                // identified. The encrypted string is included to help trace the failed lookup.
                throw new TransactionException("<" + orderGuid + "> Order not found." +
                        "\r\nException: " + exception.Message +
                        "\r\nEncrypted string: " + b +
                        "\r\nDecrypted response: " + response);
            }

            var transactionResult = response.DecryptResult.SelectSingleNode("TransactionResult").InnerText;
            //Success
            if (transactionResult.Trim().ToUpper() == "OK")
            {
                // Only a Pending order is changed, so a repeated return for an order already paid
                // adds no second note and does not mark it paid again, but it still returns the
                // id.
                if (order.PaymentStatus == Core.Domain.Payments.PaymentStatus.Pending)
                {
                    //order note
                    var authorizationCode = response.DecryptResult.SelectSingleNode("BankTransactionID").InnerText;
                    // The note is inserted and saved before the paid check, so the authorization
                    // code is recorded even when CanMarkOrderAsPaid refuses.
                    await _orderService.InsertOrderNoteAsync(new OrderNote
                    {
                        OrderId = order.Id,
                        Note = "GestPay processed with authorization code: " + authorizationCode,
                        DisplayToCustomer = false,
                        CreatedOnUtc = DateTime.UtcNow
                    });
                    await _orderService.UpdateOrderAsync(order);

                    if (_orderProcessingService.CanMarkOrderAsPaid(order))
                    {
                        // The transaction id is stored and saved before MarkOrderAsPaidAsync runs,
                        // so the order already carries it when it becomes paid.
                        order.AuthorizationTransactionId = authorizationCode;
                        await _orderService.UpdateOrderAsync(order);
                        await _orderProcessingService.MarkOrderAsPaidAsync(order);
                    }
                }

                return order.Id;
            }
                
            //Fail
            var error = response.DecryptResult.SelectSingleNode("ErrorCode").InnerText + " - " + response.DecryptResult.SelectSingleNode("ErrorDescription").InnerText;

            // The failure note is shown to the customer and is added only while the order is
            // Pending. The exception below is thrown in every case.
            if (order.PaymentStatus == Core.Domain.Payments.PaymentStatus.Pending)
            {
                //log order note
                var note = new OrderNote
                {
                    OrderId = order.Id,
                    Note = "GestPay error: " + error,
                    DisplayToCustomer = true,
                    CreatedOnUtc = DateTime.UtcNow
                };
                await _orderService.InsertOrderNoteAsync(note);
                await _orderService.UpdateOrderAsync(order);
            }

            // Carries order.Id so the caller can tell which order failed, unlike the lookup
            // failure above, which leaves OrderId at 0.
            throw new TransactionException($"GestPay error for order <{order.Id}>: " + error, order.Id);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Process a payment
        /// </summary>
        /// <param name="processPaymentRequest">Payment info required for an order processing</param>
        /// <returns>
        /// A task that represents the asynchronous operation
        /// The task result contains the process payment result
        /// </returns>
        public Task<ProcessPaymentResult> ProcessPaymentAsync(ProcessPaymentRequest processPaymentRequest)
        {
            // Orders start Pending; they become paid only after the shopper returns from the
            // GestPay page and EndTransactionAsync sees an OK result.
            var result = new ProcessPaymentResult
            {
                NewPaymentStatus = Core.Domain.Payments.PaymentStatus.Pending
            };

            return Task.FromResult(result);
        }

        /// <summary>
        /// Post process payment (used by payment gateways that require redirecting to a third-party URL)
        /// </summary>
        /// <param name="postProcessPaymentRequest">Payment info required for an order processing</param>
        public async Task PostProcessPaymentAsync(PostProcessPaymentRequest postProcessPaymentRequest)
        {
            var shopId = _gestPayPaymentSettings.ShopID;
            var apiKey = _gestPayPaymentSettings.ApiKey;
            var currencyCode = GetCurrencyCode(postProcessPaymentRequest.Order.CustomerCurrencyCode);

            var customer = await _customerService.GetCustomerByIdAsync(postProcessPaymentRequest.Order.CustomerId);
            var billingAddress = await _addressService.GetAddressByIdAsync(postProcessPaymentRequest.Order.BillingAddressId);
            // Without a shipping address the billing address is reused, so the shipping fields
            // repeat the billing data.
            var shippingAddress = postProcessPaymentRequest.Order.ShippingAddressId.HasValue
                ? await _addressService.GetAddressByIdAsync(postProcessPaymentRequest.Order.ShippingAddressId.Value)
                : billingAddress;
            // Country and state are looked up only when their ids are set; otherwise they are null
            // and the matching request fields are sent as null.
            var billingCountry = billingAddress.CountryId.HasValue ? await _countryService.GetCountryByIdAsync(billingAddress.CountryId.Value) : null;
            var shippingCountry = shippingAddress.CountryId.HasValue ? await _countryService.GetCountryByIdAsync(shippingAddress.CountryId.Value) : null;
            var billingState = billingAddress.StateProvinceId.HasValue ? await _stateProvinceService.GetStateProvinceByIdAsync(billingAddress.StateProvinceId.Value) : null;
            var shippingState = shippingAddress.StateProvinceId.HasValue ? await _stateProvinceService.GetStateProvinceByIdAsync(shippingAddress.StateProvinceId.Value) : null;
            // The descriptor supplies the module version written into customInfo.
            var plugin = await _pluginService.GetPluginDescriptorBySystemNameAsync<IPlugin>(SystemName);

            var service = GetGestPayService();
            // amount has two decimals with any comma replaced by a dot, so 12.5 under a
            // comma-decimal culture is sent as "12.50", not "12,50". shopTransactionId is the
            // order GUID, which EndTransactionAsync reads back to find the order. Country is sent
            // as a two-letter ISO code in OrderDetails but as the country name in the 3DS
            // addresses.
            var request = new EncryptRequest
            {
                shopLogin = shopId,
                apikey = apiKey,
                uicCode = currencyCode,
                amount = postProcessPaymentRequest.Order.OrderTotal.ToString("0.00").Replace(',', '.'),
                shopTransactionId = postProcessPaymentRequest.Order.OrderGuid.ToString(),
                buyerName = billingAddress.FirstName + " " + billingAddress.LastName,
                buyerEmail = billingAddress.Email,
                customInfo = "NopCommerce_Version=5.00*P1*Module_Version=" + plugin.Version,

                OrderDetails = new EcommGestpayPaymentDetails
                {
                    CustomerDetail = new CustomerDetail
                    {
                        FirstName = customer.FirstName,
                        Lastname = customer.LastName,
                        PrimaryEmail = customer.Email
                    },

                    BillingAddress = new BillingAddress
                    {
                        FirstName = billingAddress.FirstName,
                        Lastname = billingAddress.LastName,
                        StreetName = billingAddress.Address1,
                        Streetname2 = billingAddress.Address2,
                        City = billingAddress.City,
                        ZipCode = billingAddress.ZipPostalCode,
                        State = billingState?.Name,
                        CountryCode = billingCountry?.TwoLetterIsoCode
                    },

                    ShippingAddress = new ShippingAddress
                    {
                        FirstName = shippingAddress.FirstName,
                        Lastname = shippingAddress.LastName,
                        StreetName = shippingAddress.Address1,
                        Streetname2 = shippingAddress.Address2,
                        City = shippingAddress.City,
                        ZipCode = shippingAddress.ZipPostalCode,
                        State = shippingState?.Name,
                        CountryCode = shippingCountry?.TwoLetterIsoCode
                    },
                },

                transDetails = new ThreeDSEncryptTransDetails
                {
                    threeDsContainer = new EncryptThreeDsContainer
                    {
                        buyerDetails = new BuyerDetails
                        {
                            billingAddress = new ThreeDSBillingAddress
                            {
                                city = billingAddress.City,
                                country = billingCountry?.Name,
                                postCode = billingAddress.ZipPostalCode,
                                state = billingState?.Name
                            },
                            shippingAddress = new ThreeDSShippingAddress
                            {
                                city = shippingAddress.City,
                                country = shippingCountry?.Name,
                                postCode = shippingAddress.ZipPostalCode,
                                state = shippingState?.Name
                            },
                            cardHolder = new CardHolder
                            {
                                name = billingAddress.FirstName + " " + billingAddress.LastName,
                                email = billingAddress.Email
                            }
                        }
                    }
                }
            };

            //encrypt query string
            var response = await service.EncryptAsync(request);
            // "//TransactionResult" matches the node at any depth, while the other nodes are read
            // as direct children of the result.
            var success = response.EncryptResult.SelectSingleNode("//TransactionResult").InnerText.ToUpper() == "OK";

            if (success)
            {
                var cryptDecryptString = response.EncryptResult.SelectSingleNode("CryptDecryptString").InnerText;

                //redirect to gestpay
                var posUrl = GetUrl(GestPayUrl.Pos);
                // The shop login goes as "a" and the encrypted string as "b". The second argument
                // false makes this a temporary (302) redirect.
                _httpContextAccessor.HttpContext.Response.Redirect($"{posUrl}?a={shopId}&b={cryptDecryptString}", false);
            }
            else
            {
                // ErrorCode must be numeric text; otherwise int.Parse throws FormatException
                // before the message is built.
                var errorCode = int.Parse(response.EncryptResult.SelectSingleNode("ErrorCode").InnerText);
                var errorDescription = response.EncryptResult.SelectSingleNode("ErrorDescription").InnerText;
                var message = $"{errorCode} - {errorDescription}";

                // Failure surfaces as "code - description", for example "1142 - description text".
                throw new Exception(message);
            }
        }

        /// <summary>
        /// Gets additional handling fee
        /// </summary>
        /// <param name="cart">Shopping cart</param>
        /// <returns>
        /// A task that represents the asynchronous operation
        /// The task result contains the Additional handling fee
        /// </returns>
        public async Task<decimal> GetAdditionalHandlingFeeAsync(IList<ShoppingCartItem> cart)
        {
            // The fee is a fixed amount or a percentage, depending on AdditionalFeePercentage; the
            // calculation is left to the order total service.
            return await _orderTotalCalculationService.CalculatePaymentAdditionalFeeAsync(cart,
                _gestPayPaymentSettings.AdditionalFee, _gestPayPaymentSettings.AdditionalFeePercentage);
        }

        /// <summary>
        /// Captures payment
        /// </summary>
        /// <param name="capturePaymentRequest">Capture payment request</param>
        /// <returns>
        /// A task that represents the asynchronous operation
        /// The task result contains the capture payment result
        /// </returns>
        public Task<CapturePaymentResult> CaptureAsync(CapturePaymentRequest capturePaymentRequest)
        {
            // Returns an error rather than throwing, matching SupportCapture being false; refund,
            // void and recurring calls below follow the same pattern.
            return Task.FromResult(new CapturePaymentResult { Errors = ["Capture method not supported"] });
        }

        /// <summary>
        /// Refunds a payment
        /// </summary>
        /// <param name="refundPaymentRequest">Request</param>
        /// <returns>
        /// A task that represents the asynchronous operation
        /// The task result contains the result
        /// </returns>
        public Task<RefundPaymentResult> RefundAsync(RefundPaymentRequest refundPaymentRequest)
        {
            return Task.FromResult(new RefundPaymentResult { Errors = ["Refund method not supported"] });
        }

        /// <summary>
        /// Voids a payment
        /// </summary>
        /// <param name="voidPaymentRequest">Request</param>
        /// <returns>
        /// A task that represents the asynchronous operation
        /// The task result contains the result
        /// </returns>
        public Task<VoidPaymentResult> VoidAsync(VoidPaymentRequest voidPaymentRequest)
        {
            return Task.FromResult(new VoidPaymentResult { Errors = ["Void method not supported"] });
        }

        /// <summary>
        /// Process recurring payment
        /// </summary>
        /// <param name="processPaymentRequest">Payment info required for an order processing</param>
        /// <returns>
        /// A task that represents the asynchronous operation
        /// The task result contains the process payment result
        /// </returns>
        public Task<ProcessPaymentResult> ProcessRecurringPaymentAsync(ProcessPaymentRequest processPaymentRequest)
        {
            return Task.FromResult(new ProcessPaymentResult { Errors = ["Recurring payment not supported"] });
        }

        /// <summary>
        /// Cancels a recurring payment
        /// </summary>
        /// <param name="cancelPaymentRequest">Request</param>
        /// <returns>
        /// A task that represents the asynchronous operation
        /// The task result contains the result
        /// </returns>
        public Task<CancelRecurringPaymentResult> CancelRecurringPaymentAsync(CancelRecurringPaymentRequest cancelPaymentRequest)
        {
            return Task.FromResult(new CancelRecurringPaymentResult { Errors = ["Recurring payment not supported"] });
        }

        /// <summary>
        /// Gets a value indicating whether customers can complete a payment after order is placed but not completed (for redirection payment methods)
        /// </summary>
        /// <param name="order">Order</param>
        /// <returns>
        /// A task that represents the asynchronous operation
        /// The task result contains the result
        /// </returns>
        public Task<bool> CanRePostProcessPaymentAsync(Order order)
        {
            // A null order throws before the age check. An order placed 30 seconds ago gets false;
            // one placed 60 seconds or more ago gets true.
            ArgumentNullException.ThrowIfNull(order);

            //allow it only when at least 1 minute has passed since the order was placed
            return Task.FromResult(!((DateTime.UtcNow - order.CreatedOnUtc).TotalMinutes < 1));
        }

        /// <summary>
        /// Validate payment form
        /// </summary>
        /// <param name="form">The parsed form values</param>
        /// <returns>
        /// A task that represents the asynchronous operation
        /// The task result contains the list of validating errors
        /// </returns>
        public Task<IList<string>> ValidatePaymentFormAsync(IFormCollection form)
        {
            // No payment form fields are collected, so validation always passes.
            return Task.FromResult<IList<string>>(new List<string>());
        }

        /// <summary>
        /// Hide payment method from index step checkout
        /// </summary>
        /// <param name="cart">Shopping cart</param>
        /// <returns>
        /// A task that represents the asynchronous operation
        /// The task result contains the value indicating whether to thide a payment method
        /// </returns>
        public Task<bool> HidePaymentMethodAsync(IList<ShoppingCartItem> cart)
        {
            // The method is never hidden, whatever the cart.
            return Task.FromResult(false);
        }

        /// <summary>
        /// Gets a configuration page URL
        /// </summary>
        public override string GetConfigurationPageUrl()
        {
            return _webHelper.GetStoreLocation() + "Admin/PaymentGestPay/Configure";
        }

        /// <summary>
        /// Gets payment information
        /// </summary>
        /// <param name="form">The parsed form values</param>
        /// <returns>
        /// A task that represents the asynchronous operation
        /// The task result contains the payment info holder
        /// </returns>
        public Task<ProcessPaymentRequest> GetPaymentInfoAsync(IFormCollection form)
        {
            // No card data is entered in the store, so an empty request is returned.
            return Task.FromResult(new ProcessPaymentRequest());
        }

        /// <summary>
        /// Gets a type of a view component for displaying plugin in public store
        /// </summary>
        /// <returns>View component type</returns>
        public Type GetPublicViewComponent()
        {
            return typeof(Components.PaymentGestPayViewComponent);
        }
        
        /// <summary>
        /// Install the plugin
        /// </summary>
        public override async Task InstallAsync()
        {
            // A fresh install starts in sandbox mode. Other settings keep their type defaults: no
            // keys, a zero fee and a fixed-value fee type.
            var settings = new GestPayPaymentSettings
            {
                UseSandbox = true
            };
            await _settingService.SaveSettingAsync(settings);

            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugins.Payments.GestPay.Fields.RedirectionTip", "You will be redirected to GestPay site to complete the order.");
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugins.Payments.GestPay.Fields.LicenseKey", "License keys");
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugins.Payments.GestPay.Fields.LicenseKey.Hint", "Enter your license keys, each on a different line");
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugins.Payments.GestPay.Fields.UseSandbox", "Use Sandbox");
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugins.Payments.GestPay.Fields.UseSandbox.Hint", "Check to enable Sandbox (testing environment).");
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugins.Payments.GestPay.Fields.AdditionalFee", "Additional fee");
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugins.Payments.GestPay.Fields.AdditionalFee.Hint", "Enter additional fee to charge your customers.");
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugins.Payments.GestPay.Fields.AdditionalFeePercentage", "Additional fee. Use percentage");
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugins.Payments.GestPay.Fields.AdditionalFeePercentage.Hint", "Determines whether to apply a percentage additional fee to the order total. If not enabled, a fixed value is used.");
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugins.Payments.GestPay.Fields.ShopID", "GestPay ShopID");
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugins.Payments.GestPay.Fields.ShopID.Hint", "Specify GestPay ShopID.");
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugins.Payments.GestPay.Fields.ApiKey", "API Key");
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugins.Payments.GestPay.Fields.ApiKey.Hint", "Specify GestPay Api Key.");
            await _localizationService.AddOrUpdateLocaleResourceAsync("Plugins.Payments.GestPay.PaymentMethodDescription", "You will be redirected to GestPay site to complete the payment");

            // The base install runs after the settings and resources exist.
            await base.InstallAsync();
        }

        /// <summary>
        /// Uninstall the plugin
        /// </summary>
        public override async Task UninstallAsync()
        {
            // Uninstall removes the settings and every resource key added at install; the two key
            // lists must stay in step.
            await _settingService.DeleteSettingAsync<GestPayPaymentSettings>();

            await _localizationService.DeleteLocaleResourceAsync("Plugins.Payments.GestPay.Fields.RedirectionTip");
            await _localizationService.DeleteLocaleResourceAsync("Plugins.Payments.GestPay.Fields.LicenseKey");
            await _localizationService.DeleteLocaleResourceAsync("Plugins.Payments.GestPay.Fields.LicenseKey.Hint");
            await _localizationService.DeleteLocaleResourceAsync("Plugins.Payments.GestPay.Fields.UseSandbox");
            await _localizationService.DeleteLocaleResourceAsync("Plugins.Payments.GestPay.Fields.UseSandbox.Hint");
            await _localizationService.DeleteLocaleResourceAsync("Plugins.Payments.GestPay.Fields.AdditionalFee");
            await _localizationService.DeleteLocaleResourceAsync("Plugins.Payments.GestPay.Fields.AdditionalFee.Hint");
            await _localizationService.DeleteLocaleResourceAsync("Plugins.Payments.GestPay.Fields.AdditionalFeePercentage");
            await _localizationService.DeleteLocaleResourceAsync("Plugins.Payments.GestPay.Fields.AdditionalFeePercentage.Hint");
            await _localizationService.DeleteLocaleResourceAsync("Plugins.Payments.GestPay.Fields.ShopID");
            await _localizationService.DeleteLocaleResourceAsync("Plugins.Payments.GestPay.Fields.ShopID.Hint");
            await _localizationService.DeleteLocaleResourceAsync("Plugins.Payments.GestPay.Fields.ApiKey");
            await _localizationService.DeleteLocaleResourceAsync("Plugins.Payments.GestPay.Fields.ApiKey.Hint");
            await _localizationService.DeleteLocaleResourceAsync("Plugins.Payments.GestPay.PaymentMethodDescription");

            await base.UninstallAsync();
        }

        #endregion

        #region Properties
        /// <summary>
        /// Selects which address GetUrl returns for the current environment.
        /// </summary>
        private enum GestPayUrl
        {
            Service,
            Pos
        }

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
        public Task<string> GetPaymentMethodDescriptionAsync()
        {
            // Resource text added at install.
            return _localizationService.GetResourceAsync("Plugins.Payments.GestPay.PaymentMethodDescription");
        }

        #endregion
    }
}
