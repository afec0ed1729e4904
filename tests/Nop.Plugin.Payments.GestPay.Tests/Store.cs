using System.Net;
using Autofac;
using Microsoft.AspNetCore.Http;
using Nop.Core.Infrastructure;

namespace Nop.Plugin.Payments.GestPay.Tests;

/// <summary>
/// The host's container, built as the host builds it, with the request the plug-in sees.
/// </summary>
public sealed class Store : IDisposable
{
    public Store(string remoteIp = "127.0.0.1", string host = "localhost")
    {
        Context = new DefaultHttpContext();
        Context.Request.Scheme = "http";
        Context.Request.Host = new HostString(host);
        Context.Connection.RemoteIpAddress = IPAddress.Parse(remoteIp);
        Context.Connection.LocalIpAddress = IPAddress.Loopback;
        var builder = new ContainerBuilder();
        NopEngine.RegisterDependencies(builder);
        builder.RegisterInstance(new HttpContextAccessor { HttpContext = Context }).As<IHttpContextAccessor>();
        Container = builder.Build();
    }

    public DefaultHttpContext Context { get; }

    public IContainer Container { get; }

    /// <summary>
    /// Resolves in a new scope, as a new request does, so settings are read afresh.
    /// </summary>
    public T Get<T>() where T : notnull => Container.BeginLifetimeScope().Resolve<T>();

    public void Dispose() => Container.Dispose();
}
