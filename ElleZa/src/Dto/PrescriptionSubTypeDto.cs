/*
 * Serializable Id-and-name pair for one prescription sub-type value.
 */
using System;

namespace ElleZa.Dto
{
    [Serializable]
    public class PrescriptionSubTypeDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
