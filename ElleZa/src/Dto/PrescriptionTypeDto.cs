/*
 * Serializable Id-and-name pair for one prescription type value.
 */
using System;

namespace ElleZa.Dto
{
    [Serializable]
    public class PrescriptionTypeDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
