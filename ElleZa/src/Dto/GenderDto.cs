/*
 * Serializable Id-and-name pair describing one gender value.
 */
using System;

namespace ElleZa.Dto
{
    [Serializable]
    public class GenderDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
