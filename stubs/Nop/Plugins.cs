// Stand-in for the nopCommerce host's plug-in and payment services: the types and members the
// plug-in and the host example call, with plain in-memory implementations.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Autofac;
using Microsoft.AspNetCore.Http;
using Nop.Core.Infrastructure;
using Nop.Core.Domain.Orders;
using Nop.Core.Domain.Payments;
using Nop.Services.Plugins;

namespace Nop.Services.Plugins
{
    public interface IPlugin
    {
        string GetConfigurationPageUrl();
        Task InstallAsync();
        Task UninstallAsync();
    }

    public abstract class BasePlugin : IPlugin
    {
        public virtual string GetConfigurationPageUrl() => null;

        public virtual Task InstallAsync() => Task.CompletedTask;

        public virtual Task UninstallAsync() => Task.CompletedTask;
    }

    /// <summary>
    /// What a plug-in's plugin.json says of it, and whether it is installed.
    /// </summary>
    public class PluginDescriptor
    {
        public string SystemName { get; set; }
        public string FriendlyName { get; set; }
        public string Version { get; set; }
        public string Group { get; set; }
        public string FileName { get; set; }

        [JsonIgnore]
        public Type PluginType { get; set; }

        [JsonIgnore]
        public bool Installed { get; set; }
    }

    public interface IPluginService
    {
        IList<PluginDescriptor> GetPluginDescriptors();
        Task<PluginDescriptor> GetPluginDescriptorBySystemNameAsync<TPlugin>(string systemName) where TPlugin : class, IPlugin;
    }

    /// <summary>
    /// Reads Plugins/*/plugin.json below the application's folder; each names the assembly that
    /// holds the plug-in class.
    /// </summary>
    public class PluginService : IPluginService
    {
        private readonly List<PluginDescriptor> _descriptors = [];

        public PluginService()
        {
            foreach (var file in System.IO.Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Plugins"), "plugin.json", SearchOption.AllDirectories))
            {
                var descriptor = JsonSerializer.Deserialize<PluginDescriptor>(File.ReadAllText(file));
                var assembly = AppDomain.CurrentDomain.Load(Path.GetFileNameWithoutExtension(descriptor.FileName));
                descriptor.PluginType = NopEngine.FindClassesOfType<IPlugin>(assembly).Single();
                _descriptors.Add(descriptor);
            }
        }

        public IList<PluginDescriptor> GetPluginDescriptors() => _descriptors;

        public Task<PluginDescriptor> GetPluginDescriptorBySystemNameAsync<TPlugin>(string systemName) where TPlugin : class, IPlugin =>
            Task.FromResult(_descriptors.FirstOrDefault(descriptor => descriptor.SystemName == systemName && typeof(TPlugin).IsAssignableFrom(descriptor.PluginType)));
    }
}

namespace Nop.Services.Payments
{
    public enum RecurringPaymentType
    {
        NotSupported = 0
    }

    public enum PaymentMethodType
    {
        Redirection = 15
    }

    public class ProcessPaymentRequest;

    public class PostProcessPaymentRequest
    {
        public Order Order { get; set; }
    }

    public class CapturePaymentRequest;

    public class RefundPaymentRequest;

    public class VoidPaymentRequest;

    public class CancelRecurringPaymentRequest;

    public abstract class PaymentResult
    {
        public IList<string> Errors { get; set; } = [];
    }

    public class ProcessPaymentResult : PaymentResult
    {
        public PaymentStatus NewPaymentStatus { get; set; }
    }

    public class CapturePaymentResult : PaymentResult;

    public class RefundPaymentResult : PaymentResult;

    public class VoidPaymentResult : PaymentResult;

    public class CancelRecurringPaymentResult : PaymentResult;

    public interface IPaymentMethod : IPlugin
    {
        Task<ProcessPaymentRequest> GetPaymentInfoAsync(IFormCollection form);
        Task<ProcessPaymentResult> ProcessPaymentAsync(ProcessPaymentRequest processPaymentRequest);
        Task PostProcessPaymentAsync(PostProcessPaymentRequest postProcessPaymentRequest);
        Task<decimal> GetAdditionalHandlingFeeAsync(IList<ShoppingCartItem> cart);
        Task<bool> CanRePostProcessPaymentAsync(Order order);
        Task<string> GetPaymentMethodDescriptionAsync();
        Type GetPublicViewComponent();
    }

    public interface IPaymentPluginManager
    {
        IPaymentMethod LoadPluginBySystemName(string systemName);
        bool IsPluginActive(IPaymentMethod paymentMethod);
    }

    /// <summary>
    /// A payment plug-in loads, and is active, only while it is installed.
    /// </summary>
    public class PaymentPluginManager(IPluginService pluginService, ILifetimeScope scope) : IPaymentPluginManager
    {
        public IPaymentMethod LoadPluginBySystemName(string systemName)
        {
            var descriptor = pluginService.GetPluginDescriptors().FirstOrDefault(d => d.SystemName == systemName && d.Installed);
            return descriptor == null ? null : scope.Resolve(descriptor.PluginType) as IPaymentMethod;
        }

        /// <summary>
        /// Being installed is enough here; the host also needs the method's system name among the
        /// active payment methods in the payment settings.
        /// </summary>
        public bool IsPluginActive(IPaymentMethod paymentMethod) =>
            pluginService.GetPluginDescriptors().Any(d => d.Installed && d.PluginType == paymentMethod.GetType());
    }
}
