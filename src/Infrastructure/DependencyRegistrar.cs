/*
 * Registers LicenseValidator with Autofac as the ILicenseValidator that the payment controller
 * receives, with one instance per lifetime scope.
 */
using Autofac;
using Nop.Core.Configuration;
using Nop.Core.Infrastructure;
using Nop.Core.Infrastructure.DependencyManagement;

namespace Nop.Plugin.Payments.GestPay.Infrastructure
{
    public class DependencyRegistrar : IDependencyRegistrar
    {
        public virtual void Register(ContainerBuilder builder, ITypeFinder typeFinder, NopConfig config)
        {
            builder.RegisterType<LicenseValidator>().As<ILicenseValidator>().InstancePerLifetimeScope();
        }

        public int Order => 1;
    }
}
