/*
 * Carries the admin configuration form between the Configure actions and their view. Each property
 * except UseSandboxEnabled mirrors a stored GestPay setting of the same name.
 */
using Nop.Web.Framework.Models;
using Nop.Web.Framework.Mvc.ModelBinding;

namespace Nop.Plugin.Payments.GestPay.Models
{
    public class ConfigurationModel : BaseNopModel
    {
        [NopResourceDisplayName("Plugins.Payments.GestPay.Fields.LicenseKey")]
        public string LicenseKey { get; set; }

        [NopResourceDisplayName("Plugins.Payments.GestPay.Fields.UseSandbox")]
        public bool UseSandbox { get; set; }
        /// <summary>
        /// This is not saved. The controller sets it from the license check on every render, and it
        /// marks whether the sandbox choice can be edited.
        /// </summary>
        public bool UseSandboxEnabled { get; set; }

        [NopResourceDisplayName("Plugins.Payments.GestPay.Fields.AdditionalFee")]
        public decimal AdditionalFee { get; set; }

        [NopResourceDisplayName("Plugins.Payments.GestPay.Fields.AdditionalFeePercentage")]
        public bool AdditionalFeePercentage { get; set; }

        [NopResourceDisplayName("Plugins.Payments.GestPay.Fields.ShopID")]
        public string ShopID { get; set; }

        [NopResourceDisplayName("Plugins.Payments.GestPay.Fields.ApiKey")]
        public string ApiKey { get; set; }
    }
}
