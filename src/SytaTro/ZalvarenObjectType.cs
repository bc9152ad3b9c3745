using System.Collections.Concurrent;

namespace SytaTro
{
    /// <summary>
    /// Kinds of Zalvaren object; zero is the unset value.
    /// </summary>
    public enum ZalvarenObjectType
    {
        Unknow = 0,
        Rate = 1,
        Inventory = 2,
        BookingRetrieval = 3
    }
}
