/*
 * Checks processor behaviour that needs no bank. Each test builds its own Store container and
 * calls the processor directly, so settings and texts start empty for every test. The tests cover
 * install and uninstall, the fee and retry rules, the unsupported operations, the configuration
 * URL and the licence check that decides between sandbox and live hosts.
 */
using Nop.Core.Domain.Orders;
using Nop.Core.Domain.Payments;
using Nop.Plugin.Payments.GestPay.Infrastructure;
using Nop.Services.Configuration;
using Nop.Services.Localization;
using Nop.Services.Payments;
using Xunit;

namespace Nop.Plugin.Payments.GestPay.Tests;

public class ProcessorTests
{
    /// <summary>
    /// Install turns sandbox on and adds 14 localized texts, including the payment method
    /// description. Uninstall deletes the setting, so reading it as a string gives null, and it
    /// removes every text.
    /// </summary>
    [Fact]
    public async Task InstallSavesSandboxSettingsAndTextsAndUninstallRemovesThem()
    {
        using var store = new Store();
        var processor = store.Get<GestPayPaymentProcessor>();
        var settings = store.Get<ISettingService>();
        var texts = store.Get<LocalizationService>();

        await processor.InstallAsync();

        Assert.True(settings.GetSettingByKey<bool>("GestPayPaymentSettings.UseSandbox"));
        Assert.Equal(14, texts.Resources.Count);
        Assert.Equal("You will be redirected to GestPay site to complete the payment", await processor.GetPaymentMethodDescriptionAsync());

        await processor.UninstallAsync();

        Assert.Null(settings.GetSettingByKey<string>("GestPayPaymentSettings.UseSandbox"));
        Assert.Empty(texts.Resources);
    }

    [Fact]
    public async Task ProcessPaymentLeavesTheOrderPending()
    {
        using var store = new Store();
        var result = await store.Get<GestPayPaymentProcessor>().ProcessPaymentAsync(new ProcessPaymentRequest());

        Assert.Empty(result.Errors);
        Assert.Equal(PaymentStatus.Pending, result.NewPaymentStatus);
    }

    /// <summary>
    /// The cart totals 15 x 2 + 10 = 40. A fixed fee of 2.5 comes back unchanged, while 10 as a
    /// percentage gives 40 x 10% = 4.
    /// </summary>
    [Fact]
    public async Task AdditionalFeeIsFixedOrAPercentageOfTheCart()
    {
        using var store = new Store();
        var settings = store.Get<ISettingService>();
        var cart = new List<ShoppingCartItem> { new() { UnitPrice = 15, Quantity = 2 }, new() { UnitPrice = 10, Quantity = 1 } };

        await settings.SaveSettingAsync(new GestPayPaymentSettings { AdditionalFee = 2.5m });
        Assert.Equal(2.5m, await store.Get<GestPayPaymentProcessor>().GetAdditionalHandlingFeeAsync(cart));

        await settings.SaveSettingAsync(new GestPayPaymentSettings { AdditionalFee = 10, AdditionalFeePercentage = true });
        Assert.Equal(4m, await store.Get<GestPayPaymentProcessor>().GetAdditionalHandlingFeeAsync(cart));
    }

    /// <summary>
    /// The retry cut-off lies between 30 and 61 seconds of order age. The wide gap keeps the result
    /// steady even though time passes while the test runs.
    /// </summary>
    [Fact]
    public async Task RetryIsOfferedOnlyAMinuteAfterTheOrderWasPlaced()
    {
        using var store = new Store();
        var processor = store.Get<GestPayPaymentProcessor>();

        Assert.False(await processor.CanRePostProcessPaymentAsync(new Order { CreatedOnUtc = DateTime.UtcNow.AddSeconds(-30) }));
        Assert.True(await processor.CanRePostProcessPaymentAsync(new Order { CreatedOnUtc = DateTime.UtcNow.AddSeconds(-61) }));
    }

    /// <summary>
    /// Each unsupported operation returns exactly one error message instead of throwing.
    /// </summary>
    [Fact]
    public async Task CaptureRefundVoidAndRecurringAreNotSupported()
    {
        using var store = new Store();
        var processor = store.Get<GestPayPaymentProcessor>();

        Assert.Equal(["Capture method not supported"], (await processor.CaptureAsync(new CapturePaymentRequest())).Errors);
        Assert.Equal(["Refund method not supported"], (await processor.RefundAsync(new RefundPaymentRequest())).Errors);
        Assert.Equal(["Void method not supported"], (await processor.VoidAsync(new VoidPaymentRequest())).Errors);
        Assert.Equal(["Recurring payment not supported"], (await processor.ProcessRecurringPaymentAsync(new ProcessPaymentRequest())).Errors);
        Assert.Equal(["Recurring payment not supported"], (await processor.CancelRecurringPaymentAsync(new CancelRecurringPaymentRequest())).Errors);
    }

    /// <summary>
    /// The URL is built from the request's scheme and host, with the port kept.
    /// </summary>
    [Fact]
    public void ConfigurationPageIsUnderTheStoreLocation()
    {
        using var store = new Store(host: "shop.test:8080");

        Assert.Equal("http://shop.test:8080/Admin/PaymentGestPay/Configure", store.Get<GestPayPaymentProcessor>().GetConfigurationPageUrl());
    }

    [Theory]
    [InlineData("127.0.0.1", null, true)]
    [InlineData("203.0.113.7", null, false)]
    [InlineData("203.0.113.7", "not-a-key", false)]
    public void LicenceIsValidForLocalRequestsOnlyWithoutAKey(string remoteIp, string licence, bool valid)
    {
        using var store = new Store(remoteIp, "shop.test");

        Assert.Equal(valid, store.Get<ILicenseValidator>().IsValid(licence));
    }
}
