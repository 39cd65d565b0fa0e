/*
 * Exception that carries a status code from the calculation module, which callers read back with
 * GetErrorStatus.
 */
using System;
using Drameza.CalculationModule.Native;

namespace Drameza.CalculationModule
{
    public class CalculationException : System.Exception
    {
        public CalculationException(string message, ErrorStatus errorStatus)
            : base(message)
        {
            errorStatus_ = errorStatus;
        }

        /// <summary>
        /// Leaves the message as the base Exception default and records only the status.
        /// </summary>
        public CalculationException(ErrorStatus errorStatus)
        {
            errorStatus_ = errorStatus;
        }

        public ErrorStatus GetErrorStatus()
        {
            return errorStatus_;
        }

        private ErrorStatus errorStatus_;
    }
}
