/*
 * Serializable result envelope that pairs a status flag and a message with a list of items of type
 * T.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace Syvotix.Common.Contract.Contract
{
    [DataContract]
    public class Result<T> : Interface.IResult<T>
    {
        /// <summary>
        /// A new result starts with Status true, a fixed message and an empty, non-null Items list.
        /// </summary>
        public Result()
        {
            Status = true;
            Message = "İşlem tamamlandı.";
            Items = new List<T>();
        }

        [DataMember]
        public bool Status { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public List<T> Items { get; set; }

    }
}
