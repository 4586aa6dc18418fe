/*
 * Generic result contract with a status flag, a message and a list of T items.
 */
using System.Collections.Generic;

namespace Syvotix.Common.Contract.Interface
{
    public interface IResult<T>
    {
        bool Status { get; set; }

        string Message { get; set; }

        List<T> Items { get; set; }
    }
}
