namespace Nop.Plugin.Payments.GestPay.Infrastructure
{
    /// <summary>
    /// Decides whether a stored licence key allows live mode.
    /// </summary>
    public interface ILicenseValidator
    {
        bool IsValid(string license);
    }
}
