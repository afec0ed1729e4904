/*
 * Exercises the plug-in through the fixture's running web host. fixture.Browser sends HTTP
 * requests from a given client address, and the tests read back the redirect location and the
 * body. Stored settings and orders are then checked through the host's service provider. All tests
 * in the collection share the host, so each test that depends on settings posts its own form
 * first. The payment round trip posts checkout, passes through the bank page via the fixture and
 * returns to the plug-in's callback.
 */
using Microsoft.Extensions.DependencyInjection;
using Nop.Core.Domain.Payments;
using Nop.Services.Configuration;
using Nop.Services.Logging;
using Nop.Services.Orders;
using Nop.Services.Plugins;
using Xunit;

namespace Nop.Plugin.Payments.GestPay.Tests;

[Collection("Bank")]
public class HostTests(BankFixture fixture)
{
    private T Get<T>() where T : notnull => fixture.Host.Services.GetRequiredService<T>();

    /// <summary>
    /// Builds the admin form with every value as a string, as a browser posts it, so a non-number
    /// such as abc reaches model binding. With the percentage flag false, AdditionalFee is a fixed
    /// amount.
    /// </summary>
    private static FormUrlEncodedContent Form(string useSandbox = "false", string additionalFee = "1.50", string shopId = "GESPAY65987") => new(new Dictionary<string, string>
    {
        ["LicenseKey"] = "", ["UseSandbox"] = useSandbox, ["AdditionalFee"] = additionalFee, ["AdditionalFeePercentage"] = "false",
        ["ShopID"] = shopId, ["ApiKey"] = "stand-in-api-key"
    });

    /// <summary>
    /// A missing Location becomes an empty string, so callers can compare without null checks. The
    /// body is read before the response is disposed.
    /// </summary>
    private async Task<(string Location, string Body)> SendAsync(HttpClient client, HttpRequestMessage request)
    {
        using var response = await client.SendAsync(request);
        return (response.Headers.Location?.ToString() ?? "", await response.Content.ReadAsStringAsync());
    }

    private Task<(string Location, string Body)> GetAsync(string url, string fromIp = "127.0.0.1") =>
        SendAsync(fixture.Browser(fromIp), new HttpRequestMessage(HttpMethod.Get, url));

    private Task<(string Location, string Body)> ConfigureAsync(FormUrlEncodedContent form, string fromIp = "127.0.0.1") =>
        SendAsync(fixture.Browser(fromIp), new HttpRequestMessage(HttpMethod.Post, "/Admin/PaymentGestPay/Configure") { Content = form });

    [Fact]
    public async Task PluginListLinksToTheConfigurationPage()
    {
        var (_, body) = await GetAsync("/");

        Assert.Contains($"href=\"{fixture.StoreUrl}Admin/PaymentGestPay/Configure\"", body);
    }

    [Fact]
    public async Task AdminPageSavesAndShowsTheSettings()
    {
        await ConfigureAsync(Form());
        var (_, body) = await GetAsync("/Admin/PaymentGestPay/Configure");

        var settings = Get<ISettingService>();
        Assert.False(settings.GetSettingByKey<bool>("GestPayPaymentSettings.UseSandbox"));
        Assert.Equal("stand-in-api-key", settings.GetSettingByKey<string>("GestPayPaymentSettings.ApiKey"));
        Assert.Contains("name=\"ShopID\" value=\"GESPAY65987\"", body);
        Assert.Contains("name=\"ApiKey\" value=\"stand-in-api-key\"", body);
        Assert.Contains("name=\"AdditionalFee\" value=\"1.50\"", body);
        Assert.Contains("name=\"UseSandbox\" value=\"true\" />", body);
        Assert.Contains(">GestPay ShopID</label>", body);
        Assert.DoesNotContain("disabled", body);
    }

    [Fact]
    public async Task ANonLocalRequestWithoutALicenceIsForcedToSandbox()
    {
        var (_, saved) = await ConfigureAsync(Form(), "127.0.0.2");
        var (_, body) = await GetAsync("/Admin/PaymentGestPay/Configure", "127.0.0.2");

        Assert.True(Get<ISettingService>().GetSettingByKey<bool>("GestPayPaymentSettings.UseSandbox"));
        Assert.All(new[] { saved, body }, page => Assert.Contains("name=\"UseSandbox\" value=\"true\" checked=\"checked\" disabled=\"disabled\"", page));
    }

    /// <summary>
    /// The second post has a fee that fails to bind, so it saves nothing. The redisplayed page and
    /// the stored ShopID keep the earlier value, not the posted OTHER.
    /// </summary>
    [Fact]
    public async Task InvalidInputRedisplaysTheStoredSettings()
    {
        await ConfigureAsync(Form());

        var (_, body) = await ConfigureAsync(Form(additionalFee: "abc", shopId: "OTHER"));

        Assert.Contains("name=\"ShopID\" value=\"GESPAY65987\"", body);
        Assert.Equal("GESPAY65987", Get<ISettingService>().GetSettingByKey<string>("GestPayPaymentSettings.ShopID"));
    }

    [Fact]
    public async Task PaymentInfoAndCheckoutShowTheRedirectionTip()
    {
        var (_, body) = await GetAsync("/Plugins/PaymentGestPay/PaymentInfo");
        var (_, checkout) = await GetAsync("/Store/Checkout");

        Assert.Contains("You will be redirected to GestPay site to complete the order.", body);
        Assert.Contains("You will be redirected to GestPay site to complete the order.", checkout);
        Assert.Contains("Payment method: You will be redirected to GestPay site to complete the payment", checkout);
    }

    /// <summary>
    /// A forged result sent to the server-to-server callback is logged as an error for order 0 with
    /// an all-zero GUID. The bank gets an empty body back.
    /// </summary>
    [Fact]
    public async Task ServerToServerLogsAFailureAndAnswersAnEmptyBody()
    {
        var (_, body) = await GetAsync("/Plugins/PaymentGestPay/ServerToServer?b=forged");

        Assert.Equal("", body);
        Assert.StartsWith("GestPay ERROR for order #0: <00000000-0000-0000-0000-000000000000> Order not found.", Get<Logger>().Errors.Last());
    }

    /// <summary>
    /// Sandbox is saved on, so no licence is needed. Checkout redirects to the bank page, where the
    /// fixture pays or declines and returns the URL the bank sends the buyer back to. Following
    /// that URL leads to the completed page when paid, or to order details when not.
    /// </summary>
    [Theory]
    [InlineData(false, "/orderdetails/")]
    [InlineData(true, "/checkout/completed/")]
    public async Task TheBuyersReturnLeadsToOrderDetailsOrCompleted(bool pays, string page)
    {
        await ConfigureAsync(Form("true"));
        var (bankPage, _) = await SendAsync(fixture.Browser(), new HttpRequestMessage(HttpMethod.Post, "/Store/Checkout"));
        var back = await fixture.VisitPaymentPageAsync(bankPage, pays);

        var (location, _) = await GetAsync(back.ToString());

        Assert.StartsWith(page, location);
        // The order id is the path's tail: for example, /checkout/completed/5 sliced after the
        // prefix gives 5.
        var order = await Get<IOrderService>().GetOrderByIdAsync(int.Parse(location[page.Length..]));
        Assert.Equal(pays ? PaymentStatus.Paid : PaymentStatus.Pending, order.PaymentStatus);
    }

    [Fact]
    public async Task CancelOrderGoesHome()
    {
        var (location, _) = await GetAsync("/Plugins/PaymentGestPay/CancelOrder");

        Assert.Equal("/", location);
    }

    /// <summary>
    /// Single requires the host to know exactly one plug-in. Once it is uninstalled, the callback
    /// route answers 500. The finally block reinstalls it so later tests in the shared host still
    /// find it.
    /// </summary>
    [Fact]
    public async Task CallbacksFailOnceThePluginIsUninstalled()
    {
        var descriptor = Get<IPluginService>().GetPluginDescriptors().Single();
        await Host.StoreHost.SetInstalledAsync(fixture.Host.Services, descriptor, false);
        try
        {
            using var response = await fixture.Browser().GetAsync("/Plugins/PaymentGestPay/ServerToServer?b=forged");

            Assert.Equal(System.Net.HttpStatusCode.InternalServerError, response.StatusCode);
        }
        finally
        {
            await Host.StoreHost.SetInstalledAsync(fixture.Host.Services, descriptor, true);
        }
    }
}
