using System;

namespace Nop.Plugin.Payments.GestPay
{
    /// <summary>
    /// Represents transaction exception
    /// </summary>
    public class TransactionException : Exception
    {
        /// <summary>
        /// ID of the associated nopCommerce order
        /// </summary>
        public int OrderId { get; }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="message">Error message</param>
        public TransactionException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="message">Error message</param>
        /// <param name="orderId">ID of the associated nopCommerce order</param>
        public TransactionException(string message, int orderId)
            : base(message)
        {
            // Set only by this constructor; the message-only constructor leaves OrderId at 0, as
            // when no order could be identified.
            OrderId = orderId;
        }
    }
}
