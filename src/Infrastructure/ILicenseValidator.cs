/*
 * Declares a contract that answers whether a given license string is valid.
 */
namespace Nop.Plugin.Payments.GestPay.Infrastructure
{
    public interface ILicenseValidator
    {
        bool IsValid(string license);
    }
}
