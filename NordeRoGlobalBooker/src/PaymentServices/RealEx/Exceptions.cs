/*
 * Three ApplicationException subtypes for data-validation, read-only and failed-transaction
 * errors. Each takes a message and an optional inner exception and passes both straight to the
 * base constructor. This lets callers catch each kind separately.
 */
using System;

namespace NordeRo.GlobalBooker.PaymentServices.RealEx
{
    public class DataValidationException : ApplicationException
    {
        public DataValidationException(string message) : base(message) { }
        public DataValidationException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ReadOnlyException : ApplicationException
    {
        public ReadOnlyException(string message) : base(message) { }
        public ReadOnlyException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class TransactionFailedException : ApplicationException
    {
        public TransactionFailedException(string message) : base(message) { }
        public TransactionFailedException(string message, Exception innerException) : base(message, innerException) { }
    }
}
