// Stand-in for the NModbus4 library: a small replacement written for this project because NuGet here serves no NModbus4.
using System;

namespace Modbus
{
    /// <summary>
    /// The slave answered with an exception reply (function code with bit 0x80 set).
    /// This is a real answer from the device, so it is never retried.
    /// </summary>
    public class SlaveException : Exception
    {
        public SlaveException(byte function, byte exceptionCode)
            : base("Modbus exception: function " + function + ", exception code " + exceptionCode)
        {
        }
    }
}
