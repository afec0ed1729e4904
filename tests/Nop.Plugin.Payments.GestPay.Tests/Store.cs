/*
 * Builds the plug-in's dependency container the way the host engine registers it, but with an HTTP
 * context accessor that returns a hand-made request. Processor code can then be called directly
 * while it reads the client address, scheme and host from that request. Each Store owns its own
 * container, with in-memory repositories for settings and orders, and Dispose releases it. Tests
 * change only the remote address or host to change how the plug-in sees the request.
 */
using System.Net;
using Autofac;
using Microsoft.AspNetCore.Http;
using Nop.Core.Domain.Common;
using Nop.Core.Domain.Customers;
using Nop.Core.Domain.Orders;
using Nop.Core.Domain.Payments;
using Nop.Core.Infrastructure;
using Nop.Data;
using Nop.Services.Configuration;

namespace Nop.Plugin.Payments.GestPay.Tests;

/// <summary>
/// The host's container, built as the host builds it, with the request the plug-in sees.
/// </summary>
public sealed class Store : IDisposable
{
    /// <summary>
    /// The local address is always loopback and the remote one is the caller's, so remoteIp alone
    /// decides whether a request counts as coming from 127.0.0.1.
    /// </summary>
    public Store(string remoteIp = "127.0.0.1", string host = "localhost")
    {
        Context = new DefaultHttpContext();
        Context.Request.Scheme = "http";
        Context.Request.Host = new HostString(host);
        Context.Connection.RemoteIpAddress = IPAddress.Parse(remoteIp);
        Context.Connection.LocalIpAddress = IPAddress.Loopback;
        var builder = new ContainerBuilder();
        NopEngine.RegisterDependencies(builder);
        // This is registered after the engine's registrations, so under Autofac's
        // last-registration-wins default it is the accessor that gets resolved.
        builder.RegisterInstance(new HttpContextAccessor { HttpContext = Context }).As<IHttpContextAccessor>();
        Container = builder.Build();
    }

    public DefaultHttpContext Context { get; }

    public IContainer Container { get; }

    /// <summary>
    /// Resolves in a new scope, as a new request does, so settings are read afresh.
    /// </summary>
    public T Get<T>() where T : notnull => Container.BeginLifetimeScope().Resolve<T>();

    /// <summary>
    /// Saves a whole settings object, so any field not passed here goes back to its default instead
    /// of keeping an earlier value.
    /// </summary>
    public Task ConfigureAsync(bool useSandbox = true, string shopId = "GESPAY65987", string apiKey = "stand-in-api-key") =>
        Get<ISettingService>().SaveSettingAsync(new GestPayPaymentSettings { UseSandbox = useSandbox, ShopID = shopId, ApiKey = apiKey });

    /// <summary>
    /// The customer and billing address are inserted first so their ids can be set on the order.
    /// The order starts pending, which is the state the end-of-transaction step later changes.
    /// </summary>
    public async Task<Order> PlaceOrderAsync(decimal total = 12.5m, string currency = "EUR")
    {
        var customer = new Customer { FirstName = "Anna", LastName = "Rossi", Email = "anna@example.com" };
        await Get<MemoryRepository<Customer>>().InsertAsync(customer);
        var address = new Address { FirstName = "Anna", LastName = "Rossi", Email = "anna@example.com", City = "Biella", ZipPostalCode = "13900" };
        await Get<MemoryRepository<Address>>().InsertAsync(address);
        var order = new Order { CustomerId = customer.Id, BillingAddressId = address.Id, OrderTotal = total, CustomerCurrencyCode = currency, PaymentStatus = PaymentStatus.Pending };
        await Get<MemoryRepository<Order>>().InsertAsync(order);
        return order;
    }

    public void Dispose() => Container.Dispose();
}
