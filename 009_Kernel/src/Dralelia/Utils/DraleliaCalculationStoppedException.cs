/*
 * Exception that carries a kernel error type, letting code that catches it see which error
 * occurred.
 */
using System;
using Common.Enums;

namespace Kernel.Dralelia.Utils
{
    public class DraleliaCalculationStoppedException : Exception
    {
        public DraleliaKernelErrorType Error { get; private set; }

        /// <summary>
        /// Base Exception gets no message here, so Error alone carries the cause.
        /// </summary>
        public DraleliaCalculationStoppedException(DraleliaKernelErrorType error)
        {
            this.Error = error;
        }
    }
}
