/*
 * Serializable Id-and-name pair for one prescription status value.
 */
using System;

namespace ElleZa.Dto
{
    [Serializable]
    public class PrescriptionStatusDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
