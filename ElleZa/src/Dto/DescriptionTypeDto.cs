/*
 * Serializable Id-and-name pair for one description type value.
 */
using System;

namespace ElleZa.Dto
{
    [Serializable]
    public class DescriptionTypeDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
