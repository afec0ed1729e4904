using GestPay;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.WebUtilities;
using Xunit;

namespace Nop.Plugin.Payments.GestPay.Tests;

/// <summary>
/// The bank stand-in on the CONNECT port and CA path that test.runsettings gives the process, and
/// the store host example whose URLs the bank calls back.
/// </summary>
public sealed class BankFixture : IAsyncLifetime
{
    public WebApplication Host { get; private set; } = null!;

    public Uri StoreUrl { get; private set; } = null!;

    public Bank Bank { get; } = new(new BankSettings
    {
        ShopLogin = "GESPAY65987",
        ApiKey = "stand-in-api-key",
        ProxyPort = new Uri(Environment.GetEnvironmentVariable("HTTPS_PROXY")!).Port,
        CaFile = Environment.GetEnvironmentVariable("SSL_CERT_FILE")
    });

    public async Task InitializeAsync()
    {
        await Bank.StartAsync();
        Host = await global::Host.StoreHost.BuildAsync("--urls", "http://127.0.0.1:0");
        await Host.StartAsync();
        StoreUrl = new Uri(Host.Urls.First());
        Bank.Settings.ServerToServerUrl = new Uri(StoreUrl, "Plugins/PaymentGestPay/ServerToServer").ToString();
        Bank.Settings.ReturnUrl = new Uri(StoreUrl, "Plugins/PaymentGestPay/ServerToClient").ToString();
    }

    public async Task DisposeAsync()
    {
        await Host.DisposeAsync();
        await Bank.DisposeAsync();
    }

    /// <summary>
    /// A buyer's browser at the store, from 127.0.0.1 or, to be a non-local request, another
    /// loopback address.
    /// </summary>
    public HttpClient Browser(string fromIp = "127.0.0.1") => new(new SocketsHttpHandler
    {
        AllowAutoRedirect = false,
        ConnectCallback = async (context, token) =>
        {
            var socket = new System.Net.Sockets.Socket(System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
            socket.Bind(new System.Net.IPEndPoint(System.Net.IPAddress.Parse(fromIp), 0));
            await socket.ConnectAsync(context.DnsEndPoint, token);
            return new System.Net.Sockets.NetworkStream(socket, true);
        }
    }) { BaseAddress = StoreUrl };

    /// <summary>
    /// The buyer at the payment page, paid only when the test asks: returns where the bank sends
    /// the buyer back, with the result string as "b".
    /// </summary>
    public async Task<Uri> VisitPaymentPageAsync(string paymentPageUrl, bool pays = false)
    {
        Bank.Pays = pays;
        try
        {
            using var buyer = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
            using var page = await buyer.GetAsync(paymentPageUrl);
            return new Uri(new Uri(paymentPageUrl), page.Headers.Location!);
        }
        finally
        {
            Bank.Pays = false;
        }
    }

    public async Task<string> ResultOfPaymentAsync(string paymentPageUrl, bool pays = false) =>
        QueryHelpers.ParseQuery((await VisitPaymentPageAsync(paymentPageUrl, pays)).Query)["b"]!;
}

[CollectionDefinition("Bank")]
public class BankCollection : ICollectionFixture<BankFixture>;
