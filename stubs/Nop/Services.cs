// Stand-in for the nopCommerce host's Nop.Services assembly: the service interfaces the plug-in
// and the host example call, with plain in-memory implementations.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Nop.Core;
using Nop.Core.Configuration;
using Nop.Core.Domain.Common;
using Nop.Core.Domain.Customers;
using Nop.Core.Domain.Directory;
using Nop.Core.Domain.Orders;
using Nop.Core.Domain.Payments;

namespace Nop.Data
{
    /// <summary>
    /// The host's table of one entity type, kept in memory; inserting gives the entity its id.
    /// </summary>
    public class MemoryRepository<T> where T : BaseEntity
    {
        private readonly ConcurrentDictionary<int, T> _entities = new();
        private int _lastId;

        public IEnumerable<T> Table => _entities.Values.OrderBy(entity => entity.Id);

        public Task<T> GetByIdAsync(int id) => Task.FromResult(_entities.GetValueOrDefault(id));

        public Task InsertAsync(T entity)
        {
            // A null entity fails here with a NullReferenceException, where the host's repository
            // throws an ArgumentNullException.
            entity.Id = Interlocked.Increment(ref _lastId);
            return UpdateAsync(entity);
        }

        public Task UpdateAsync(T entity)
        {
            _entities[entity.Id] = entity;
            return Task.CompletedTask;
        }
    }
}

namespace Nop.Services.Configuration
{
    public interface ISettingService
    {
        ISettings LoadSetting(Type type);
        T GetSettingByKey<T>(string key, T defaultValue = default);
        void SaveSetting<T>(T settings) where T : ISettings, new();
        Task SaveSettingAsync<T>(T settings) where T : ISettings, new();
        Task DeleteSettingAsync<T>() where T : ISettings, new();
    }

    /// <summary>
    /// Keeps each property of a settings class as text under "ClassName.PropertyName".
    /// </summary>
    public class SettingService : ISettingService
    {
        private readonly ConcurrentDictionary<string, string> _settings = new(StringComparer.OrdinalIgnoreCase);

        public ISettings LoadSetting(Type type)
        {
            var settings = (ISettings)Activator.CreateInstance(type);
            // Every public property is set, with no check that it can be written or converted from
            // text; the host skips properties that cannot.
            foreach (var property in type.GetProperties())
                property.SetValue(settings, GetSettingByKey(property.PropertyType, $"{type.Name}.{property.Name}") ?? property.GetValue(settings));
            return settings;
        }

        public T GetSettingByKey<T>(string key, T defaultValue = default) => (T)(GetSettingByKey(typeof(T), key) ?? defaultValue);

        private object GetSettingByKey(Type type, string key) =>
            _settings.TryGetValue(key, out var value) ? TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value) : null;

        public void SaveSetting<T>(T settings) where T : ISettings, new()
        {
            foreach (var property in typeof(T).GetProperties())
            {
                var key = $"{typeof(T).Name}.{property.Name}";
                var value = property.GetValue(settings);
                if (value == null)
                    _settings.TryRemove(key, out _);
                else
                    _settings[key] = TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(value);
            }
        }

        public Task SaveSettingAsync<T>(T settings) where T : ISettings, new()
        {
            SaveSetting(settings);
            return Task.CompletedTask;
        }

        public Task DeleteSettingAsync<T>() where T : ISettings, new()
        {
            foreach (var property in typeof(T).GetProperties())
                _settings.TryRemove($"{typeof(T).Name}.{property.Name}", out _);
            return Task.CompletedTask;
        }
    }
}

namespace Nop.Services.Localization
{
    public interface ILocalizationService
    {
        Task AddOrUpdateLocaleResourceAsync(string resourceName, string resourceValue);
        Task DeleteLocaleResourceAsync(string resourceName);
        Task<string> GetResourceAsync(string resourceKey);
    }

    public class LocalizationService : ILocalizationService
    {
        public ConcurrentDictionary<string, string> Resources { get; } = new(StringComparer.OrdinalIgnoreCase);

        public Task AddOrUpdateLocaleResourceAsync(string resourceName, string resourceValue)
        {
            Resources[resourceName] = resourceValue;
            return Task.CompletedTask;
        }

        public Task DeleteLocaleResourceAsync(string resourceName)
        {
            Resources.TryRemove(resourceName, out _);
            return Task.CompletedTask;
        }

        /// <summary>
        /// A missing resource reads as its key, as in the host.
        /// </summary>
        public Task<string> GetResourceAsync(string resourceKey) => Task.FromResult(Resources.GetValueOrDefault(resourceKey, resourceKey));
    }
}

namespace Nop.Services.Logging
{
    public interface ILogger
    {
        void Error(string message);
    }

    public class Logger : ILogger
    {
        public ConcurrentQueue<string> Errors { get; } = new();

        public void Error(string message)
        {
            // Errors go to this in-memory queue and the console, not to the host's log table.
            Errors.Enqueue(message);
            Console.Error.WriteLine("ERROR: " + message);
        }
    }
}

namespace Nop.Services.Common
{
    using Nop.Data;

    public interface IAddressService
    {
        Task<Address> GetAddressByIdAsync(int addressId);
    }

    public class AddressService(MemoryRepository<Address> addresses) : IAddressService
    {
        public Task<Address> GetAddressByIdAsync(int addressId) => addresses.GetByIdAsync(addressId);
    }
}

namespace Nop.Services.Customers
{
    using Nop.Data;

    public interface ICustomerService
    {
        Task<Customer> GetCustomerByIdAsync(int customerId);
    }

    public class CustomerService(MemoryRepository<Customer> customers) : ICustomerService
    {
        public Task<Customer> GetCustomerByIdAsync(int customerId) => customers.GetByIdAsync(customerId);
    }
}

namespace Nop.Services.Directory
{
    using Nop.Data;

    public interface ICountryService
    {
        Task<Country> GetCountryByIdAsync(int countryId);
    }

    public interface IStateProvinceService
    {
        Task<StateProvince> GetStateProvinceByIdAsync(int stateProvinceId);
    }

    public class CountryService(MemoryRepository<Country> countries, MemoryRepository<StateProvince> states) : ICountryService, IStateProvinceService
    {
        public Task<Country> GetCountryByIdAsync(int countryId) => countries.GetByIdAsync(countryId);

        public Task<StateProvince> GetStateProvinceByIdAsync(int stateProvinceId) => states.GetByIdAsync(stateProvinceId);
    }
}

namespace Nop.Services.Orders
{
    using Nop.Data;

    public interface IOrderService
    {
        Task<Order> GetOrderByIdAsync(int orderId);
        Task<Order> GetOrderByGuidAsync(Guid orderGuid);
        Task InsertOrderAsync(Order order);
        Task UpdateOrderAsync(Order order);
        Task InsertOrderNoteAsync(OrderNote orderNote);
        Task<IList<OrderNote>> GetOrderNotesByOrderIdAsync(int orderId, bool? displayToCustomer = null);
    }

    public class OrderService(MemoryRepository<Order> orders, MemoryRepository<OrderNote> notes) : IOrderService
    {
        public Task<Order> GetOrderByIdAsync(int orderId) => orders.GetByIdAsync(orderId);

        public Task<Order> GetOrderByGuidAsync(Guid orderGuid) => Task.FromResult(orders.Table.FirstOrDefault(order => order.OrderGuid == orderGuid));

        public Task InsertOrderAsync(Order order) => orders.InsertAsync(order);

        public Task UpdateOrderAsync(Order order) => orders.UpdateAsync(order);

        public Task InsertOrderNoteAsync(OrderNote orderNote) => notes.InsertAsync(orderNote);

        public Task<IList<OrderNote>> GetOrderNotesByOrderIdAsync(int orderId, bool? displayToCustomer = null) =>
            Task.FromResult<IList<OrderNote>>(notes.Table.Where(note => note.OrderId == orderId &&
                (displayToCustomer == null || note.DisplayToCustomer == displayToCustomer)).ToList());
    }

    public interface IOrderProcessingService
    {
        bool CanMarkOrderAsPaid(Order order);
        Task MarkOrderAsPaidAsync(Order order);
    }

    public class OrderProcessingService(IOrderService orderService) : IOrderProcessingService
    {
        public bool CanMarkOrderAsPaid(Order order) => order.PaymentStatus != PaymentStatus.Paid;

        public async Task MarkOrderAsPaidAsync(Order order)
        {
            if (!CanMarkOrderAsPaid(order))
                throw new NopException("You can't mark this order as paid");

            // Only the status is changed and saved; the host also records the payment date, adds
            // an order note and raises its events.
            order.PaymentStatus = PaymentStatus.Paid;
            await orderService.UpdateOrderAsync(order);
        }
    }

    public interface IOrderTotalCalculationService
    {
        Task<decimal> CalculatePaymentAdditionalFeeAsync(IList<ShoppingCartItem> cart, decimal fee, bool usePercentage);
    }

    public class OrderTotalCalculationService : IOrderTotalCalculationService
    {
        /// <summary>
        /// A percentage fee is that share of the cart total; otherwise the fee is the fixed amount.
        /// </summary>
        public Task<decimal> CalculatePaymentAdditionalFeeAsync(IList<ShoppingCartItem> cart, decimal fee, bool usePercentage)
        {
            // The percentage is taken of the line totals alone, where the host takes it of the
            // whole cart total computed without the payment fee.
            var result = usePercentage ? cart.Sum(item => item.UnitPrice * item.Quantity) * fee / 100 : fee;
            return Task.FromResult(Math.Round(result, 2));
        }
    }
}
