// Stand-in for the nopCommerce host's Nop.Core assembly: only the types and members the plug-in
// and the host example call.
using System;
using Autofac;
using Microsoft.AspNetCore.Http;
using Nop.Core.Configuration;
using Nop.Core.Infrastructure;

namespace Nop.Core
{
    public class NopException(string message) : Exception(message);

    public abstract class BaseEntity
    {
        public int Id { get; set; }
    }

    public interface IWebHelper
    {
        string GetStoreLocation();
    }

    public class WebHelper(IHttpContextAccessor httpContextAccessor) : IWebHelper
    {
        public string GetStoreLocation()
        {
            var request = httpContextAccessor.HttpContext.Request;
            return $"{request.Scheme}://{request.Host}{request.PathBase}/";
        }
    }
}

namespace Nop.Core.Configuration
{
    public interface ISettings;

    public class NopConfig;
}

namespace Nop.Core.Infrastructure
{
    public interface ITypeFinder;
}

namespace Nop.Core.Infrastructure.DependencyManagement
{
    public interface IDependencyRegistrar
    {
        void Register(ContainerBuilder builder, ITypeFinder typeFinder, NopConfig config);

        int Order { get; }
    }
}

namespace Nop.Core.Domain.Common
{
    public class Address : BaseEntity
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string ZipPostalCode { get; set; }
        public int? CountryId { get; set; }
        public int? StateProvinceId { get; set; }
    }
}

namespace Nop.Core.Domain.Directory
{
    public class Country : BaseEntity
    {
        public string Name { get; set; }
        public string TwoLetterIsoCode { get; set; }
    }

    public class StateProvince : BaseEntity
    {
        public string Name { get; set; }
    }
}

namespace Nop.Core.Domain.Customers
{
    public class Customer : BaseEntity
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
    }
}

namespace Nop.Core.Domain.Payments
{
    public enum PaymentStatus
    {
        Pending = 10,
        Paid = 30
    }
}

namespace Nop.Core.Domain.Orders
{
    using Nop.Core.Domain.Payments;

    public class Order : BaseEntity
    {
        /// <summary>
        /// A new order gets a fresh Guid and creation time here, unlike the host's entity, which
        /// leaves both unset until the order is placed.
        /// </summary>
        public Guid OrderGuid { get; set; } = Guid.NewGuid();
        public int CustomerId { get; set; }
        public int BillingAddressId { get; set; }
        public int? ShippingAddressId { get; set; }
        public string CustomerCurrencyCode { get; set; }
        public decimal OrderTotal { get; set; }
        public PaymentStatus PaymentStatus { get; set; }
        public string AuthorizationTransactionId { get; set; }
        public DateTime CreatedOnUtc { get; set; } = DateTime.UtcNow;
    }

    public class OrderNote : BaseEntity
    {
        public int OrderId { get; set; }
        public string Note { get; set; }
        public bool DisplayToCustomer { get; set; }
        public DateTime CreatedOnUtc { get; set; }
    }

    /// <summary>
    /// A cart line; the host keeps the unit price on the line instead of in a product catalogue.
    /// </summary>
    public class ShoppingCartItem : BaseEntity
    {
        public decimal UnitPrice { get; set; }
        public int Quantity { get; set; }
    }
}
