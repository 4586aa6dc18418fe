/*
 * Serializable Id-and-name pair for one usage period unit value.
 */
using System;

namespace ElleZa.Dto
{
    [Serializable]
    public class UsagePeriodUnitDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
