using Nop.Core.Configuration;

namespace Nop.Plugin.Payments.GestPay
{
    /// <summary>
    /// Represents settings of the GestPay payment plugin
    /// </summary>
    public class GestPayPaymentSettings : ISettings
    {
        /// <summary>
        /// Gets or sets license keys
        /// </summary>
        public string LicenseKey { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether use sandbox (testing environment)
        /// </summary>
        public bool UseSandbox { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to "Additional fee" is specified as percentage. true - percentage, false - fixed value.
        /// </summary>
        public bool AdditionalFeePercentage { get; set; }

        /// <summary>
        /// Gets or sets an additional fee
        /// </summary>
        public decimal AdditionalFee { get; set; }

        /// <summary>
        /// Gets or sets an GestPay ShopID
        /// </summary>
        public string ShopID { get; set; }

        /// <summary>
        /// Gets or sets an GestPay Api Key
        /// </summary>
        public string ApiKey { get; set; }
    }
}
