/*
 * Drives the payment processor against the bank held by the shared fixture. Each test builds a
 * fresh Store container, saves settings, places an order and post-processes it, so the processor
 * calls the bank's Encrypt action and redirects the response. The tests then check the redirect
 * location and the bank calls the fixture recorded. For result tests, the fixture pays or declines
 * on the bank page and hands back the result string that EndTransactionAsync decodes. The Bank
 * collection keeps these tests from running in parallel, so they can share the fixture's call
 * list.
 */
using Nop.Core.Domain.Payments;
using Nop.Services.Orders;
using Nop.Services.Payments;
using Xunit;

namespace Nop.Plugin.Payments.GestPay.Tests;

[Collection("Bank")]
public class BankTests(BankFixture fixture)
{
    /// <summary>
    /// Runs the redirect step and returns the Location header that the processor wrote onto the
    /// Store's own HttpContext response.
    /// </summary>
    private async Task<string> PostProcessAsync(Store store, Nop.Core.Domain.Orders.Order order)
    {
        await store.Get<GestPayPaymentProcessor>().PostProcessPaymentAsync(new PostProcessPaymentRequest { Order = order });
        return store.Context.Response.Headers.Location.ToString();
    }

    /// <summary>
    /// Traces currency to the bank's code. EUR gives 242, and " usd" still gives 1, so leading
    /// spaces and case are ignored. The unknown XYZ falls back to the same 242 as EUR.
    /// </summary>
    [Theory]
    [InlineData("EUR", "242")]
    [InlineData(" usd", "1")]
    [InlineData("XYZ", "242")]
    public async Task PostProcessPaymentSendsTheOrderToTheBankAndTheBuyerToItsPage(string currency, string uicCode)
    {
        using var store = new Store();
        await store.ConfigureAsync();
        var order = await store.PlaceOrderAsync(12.5m, currency);

        var location = await PostProcessAsync(store, order);

        Assert.StartsWith("https://sandbox.gestpay.net/pagam/pagam.aspx?a=GESPAY65987&b=", location);
        // Last is needed because the call list holds every call made by earlier tests in the
        // collection. The 12.5 total goes out with two decimals as 12.50, and the order GUID
        // becomes the shop transaction id that later identifies the order.
        var encrypt = fixture.Bank.Calls.Last(call => call.Action == "Encrypt").Fields;
        Assert.Equal("12.50", encrypt["amount"]);
        Assert.Equal(uicCode, encrypt["uicCode"]);
        Assert.Equal(order.OrderGuid.ToString(), encrypt["shopTransactionId"]);
    }

    [Theory]
    [InlineData(true, "127.0.0.1", "sandbox.gestpay.net", "https://sandbox.gestpay.net/")]
    [InlineData(false, "203.0.113.7", "sandbox.gestpay.net", "https://sandbox.gestpay.net/")]
    [InlineData(false, "127.0.0.1", "ecomms2s.sella.it", "https://ecomm.sella.it/")]
    public async Task LiveHostOnlyWithSandboxOffAndAValidLicence(bool useSandbox, string remoteIp, string serviceHost, string pageHost)
    {
        using var store = new Store(remoteIp);
        await store.ConfigureAsync(useSandbox);

        var location = await PostProcessAsync(store, await store.PlaceOrderAsync());

        Assert.StartsWith(pageHost, location);
        Assert.Equal(serviceHost, fixture.Bank.Calls.Last(call => call.Action == "Encrypt").Host);
    }

    /// <summary>
    /// A wrong shop id or a wrong api key makes the bank answer an error code and text. The
    /// processor throws these as one message with the two joined by a dash. ThrowsAsync checks the
    /// exact type, so only a plain Exception passes.
    /// </summary>
    [Theory]
    [InlineData("WRONG", "stand-in-api-key")]
    [InlineData("GESPAY65987", "wrong-key")]
    public async Task AWrongShopIdOrApiKeySurfacesTheBanksError(string shopId, string apiKey)
    {
        using var store = new Store();
        await store.ConfigureAsync(shopId: shopId, apiKey: apiKey);

        var exception = await Assert.ThrowsAsync<Exception>(async () => await PostProcessAsync(store, await store.PlaceOrderAsync()));

        Assert.Equal("1142 - Shop login or apikey not recognised", exception.Message);
    }

    /// <summary>
    /// The same result is ended twice. Both calls must return the order id, yet the order is marked
    /// paid and noted only once. The BankTransactionID from the Page call becomes the authorization
    /// id, and the note is hidden from the customer.
    /// </summary>
    [Fact]
    public async Task APaidResultMarksThePendingOrderPaidOnce()
    {
        using var store = new Store();
        await store.ConfigureAsync();
        var order = await store.PlaceOrderAsync();
        // With pays: true, the fixture completes payment on the bank page and returns the
        // encrypted result the buyer brings back.
        var result = await fixture.ResultOfPaymentAsync(await PostProcessAsync(store, order), pays: true);
        var bankTransactionId = fixture.Bank.Calls.Last(call => call.Action == "Page").Fields["BankTransactionID"];

        Assert.Equal(order.Id, await store.Get<GestPayPaymentProcessor>().EndTransactionAsync(result));
        Assert.Equal(order.Id, await store.Get<GestPayPaymentProcessor>().EndTransactionAsync(result));

        Assert.Equal(PaymentStatus.Paid, order.PaymentStatus);
        Assert.Equal(bankTransactionId, order.AuthorizationTransactionId);
        var note = Assert.Single(await store.Get<IOrderService>().GetOrderNotesByOrderIdAsync(order.Id));
        Assert.Equal("GestPay processed with authorization code: " + bankTransactionId, note.Note);
        Assert.False(note.DisplayToCustomer);
    }

    /// <summary>
    /// Without pays, the bank declines. The order stays pending, the bank's code and text are noted
    /// where the customer can see them, and the thrown TransactionException still carries the order
    /// id.
    /// </summary>
    [Fact]
    public async Task AnUnpaidResultNotesTheErrorForTheCustomerAndThrows()
    {
        using var store = new Store();
        await store.ConfigureAsync();
        var order = await store.PlaceOrderAsync();
        var result = await fixture.ResultOfPaymentAsync(await PostProcessAsync(store, order));

        var exception = await Assert.ThrowsAsync<TransactionException>(() => store.Get<GestPayPaymentProcessor>().EndTransactionAsync(result));

        Assert.Equal(order.Id, exception.OrderId);
        Assert.Equal(PaymentStatus.Pending, order.PaymentStatus);
        var note = Assert.Single(await store.Get<IOrderService>().GetOrderNotesByOrderIdAsync(order.Id, displayToCustomer: true));
        Assert.Equal("GestPay error: 2 - Not paid: the bank stand-in charges nothing", note.Note);
    }

    /// <summary>
    /// Two results must both fail the order lookup: a string the bank never produced, and a genuine
    /// paid result for an order that exists only in another Store's container. In both cases the
    /// exception carries order id 0.
    /// </summary>
    [Fact]
    public async Task AStringTheBankDidNotMakeOrAnUnknownOrderThrowsWithNoOrder()
    {
        using var otherStore = new Store();
        await otherStore.ConfigureAsync();
        var otherStoresResult = await fixture.ResultOfPaymentAsync(await PostProcessAsync(otherStore, await otherStore.PlaceOrderAsync()), pays: true);
        using var store = new Store();
        await store.ConfigureAsync();

        foreach (var result in new[] { "forged", otherStoresResult })
        {
            var exception = await Assert.ThrowsAsync<TransactionException>(() => store.Get<GestPayPaymentProcessor>().EndTransactionAsync(result));

            Assert.Equal(0, exception.OrderId);
            Assert.Contains("Order not found.", exception.Message);
        }
    }
}
