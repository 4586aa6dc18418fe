/*
 * Serializable active-ingredient record carrying no Id, unlike the ActiveIngredient entity it is
 * saved as.
 */
using System;

namespace ElleZa.Dto
{
    [Serializable]
    public class ActiveIngredientDto
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string ContentAmount { get; set; }
        public string Formula { get; set; }
        public int ActiveIngredientTypeId { get; set; }
    }
}
