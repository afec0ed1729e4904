// Stand-in for the nopCommerce host's engine: registers the host's in-memory services and, for
// each plug-in found under Plugins/, its class, its settings classes (loaded from the setting
// service) and its dependency registrars, as the host does at start.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Builder;
using Nop.Core.Configuration;
using Nop.Core.Infrastructure.DependencyManagement;
using Nop.Data;
using Nop.Services.Common;
using Nop.Services.Configuration;
using Nop.Services.Customers;
using Nop.Services.Directory;
using Nop.Services.Localization;
using Nop.Services.Logging;
using Nop.Services.Orders;
using Nop.Services.Payments;
using Nop.Services.Plugins;

namespace Nop.Core.Infrastructure
{
    public static class NopEngine
    {
        /// <summary>
        /// The classes of an assembly that can be created as a T.
        /// </summary>
        public static IEnumerable<Type> FindClassesOfType<T>(Assembly assembly) =>
            assembly.GetTypes().Where(type => typeof(T).IsAssignableFrom(type) && !type.IsAbstract);

        /// <param name="pluginService">The plug-ins found under Plugins/; by default, read anew.</param>
        public static void RegisterDependencies(ContainerBuilder builder, PluginService pluginService = null)
        {
            builder.RegisterGeneric(typeof(MemoryRepository<>)).SingleInstance();
            builder.RegisterType<SettingService>().As<ISettingService>().SingleInstance();
            builder.RegisterType<LocalizationService>().AsSelf().As<ILocalizationService>().SingleInstance();
            builder.RegisterType<Logger>().AsSelf().As<ILogger>().SingleInstance();
            builder.RegisterType<WebHelper>().As<IWebHelper>().InstancePerLifetimeScope();
            builder.RegisterType<AddressService>().As<IAddressService>().InstancePerLifetimeScope();
            builder.RegisterType<CustomerService>().As<ICustomerService>().InstancePerLifetimeScope();
            builder.RegisterType<CountryService>().As<ICountryService>().As<IStateProvinceService>().InstancePerLifetimeScope();
            builder.RegisterType<OrderService>().As<IOrderService>().InstancePerLifetimeScope();
            builder.RegisterType<OrderProcessingService>().As<IOrderProcessingService>().InstancePerLifetimeScope();
            builder.RegisterType<OrderTotalCalculationService>().As<IOrderTotalCalculationService>().InstancePerLifetimeScope();
            builder.RegisterType<PaymentPluginManager>().As<IPaymentPluginManager>().InstancePerLifetimeScope();

            pluginService ??= new PluginService();
            builder.RegisterInstance(pluginService).As<IPluginService>();

            foreach (var assembly in pluginService.GetPluginDescriptors().Select(descriptor => descriptor.PluginType.Assembly).Distinct())
            {
                builder.RegisterTypes(FindClassesOfType<IPlugin>(assembly).ToArray())
                    .InstancePerLifetimeScope();

                foreach (var settingsType in FindClassesOfType<ISettings>(assembly))
                    builder.RegisterComponent(RegistrationBuilder.ForDelegate(settingsType, (context, _) => context.Resolve<ISettingService>().LoadSetting(settingsType))
                        .InstancePerLifetimeScope().CreateRegistration());

                var registrars = FindClassesOfType<IDependencyRegistrar>(assembly)
                    .Select(type => (IDependencyRegistrar)Activator.CreateInstance(type));
                foreach (var registrar in registrars.OrderBy(registrar => registrar.Order))
                    registrar.Register(builder, null, new NopConfig());
            }
        }
    }
}
