/*
 * Serializable Id-and-name pair for one usage value.
 */
using System;

namespace ElleZa.Dto
{
    [Serializable]
    public class UsageDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
