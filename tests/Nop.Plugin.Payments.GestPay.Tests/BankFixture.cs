using GestPay;
using Microsoft.AspNetCore.WebUtilities;
using Xunit;

namespace Nop.Plugin.Payments.GestPay.Tests;

/// <summary>
/// The bank stand-in on the CONNECT port and CA path that test.runsettings gives the process.
/// </summary>
public sealed class BankFixture : IAsyncLifetime
{
    public Bank Bank { get; } = new(new BankSettings
    {
        ShopLogin = "GESPAY65987",
        ApiKey = "stand-in-api-key",
        ProxyPort = new Uri(Environment.GetEnvironmentVariable("HTTPS_PROXY")!).Port,
        CaFile = Environment.GetEnvironmentVariable("SSL_CERT_FILE")
    });

    public Task InitializeAsync() => Bank.StartAsync();

    public Task DisposeAsync() => Bank.DisposeAsync().AsTask();

    /// <summary>
    /// The buyer at the payment page: returns the result string the bank sends back.
    /// </summary>
    public static async Task<string> PayAsync(string paymentPageUrl)
    {
        using var buyer = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        using var page = await buyer.GetAsync(paymentPageUrl);
        return QueryHelpers.ParseQuery(new Uri(new Uri(paymentPageUrl), page.Headers.Location!).Query)["b"]!;
    }
}

[CollectionDefinition("Bank")]
public class BankCollection : ICollectionFixture<BankFixture>;
