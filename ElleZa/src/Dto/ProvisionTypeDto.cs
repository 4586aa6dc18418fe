/*
 * Serializable Id-and-name pair for one provision type value.
 */
using System;

namespace ElleZa.Dto
{
    [Serializable]
    public class ProvisionTypeDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
