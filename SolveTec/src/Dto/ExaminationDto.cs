/*
 * Carries one examination of a person at a workplace with its detail rows, and exposes three
 * read-only views that split those rows by the group id of each row's parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveTec.Dto
{
    public class ExaminationDto
    {
        public int Id { get; set; }
        public int CorporationId { get; set; }
        public CorporationDto Corporation { get; set; }
        public int PersonId { get; set; }
        public PersonDto Person { get; set; }
        public int WorkplaceId { get; set; }
        public WorkplaceDto Workplace { get; set; }
        public DateTime Date { get; set; }
        public List<ExaminationDetailDto> ExaminationDetail { get; set; }

        /// <summary>
        /// Builds a new list on each read with the details whose parameter group id is 3;
        /// ExaminationDetail and each item's ExaminationParameter must be non-null or the read
        /// throws.
        /// </summary>
        public List<ExaminationDetailDto> TibbiAnamnez
        {
            get
            {
                return ExaminationDetail.Where(x => x.ExaminationParameter.ExaminationParameterGroupId == 3).ToList();
            }
        }
        /// <summary>
        /// Same filter as TibbiAnamnez, with group id 4.
        /// </summary>
        public List<ExaminationDetailDto> FizikMuayeneSonuc
        {
            get
            {
                return ExaminationDetail.Where(x => x.ExaminationParameter.ExaminationParameterGroupId == 4).ToList();
            }
        }
       
        /// <summary>
        /// Same filter with group id 6; rows in any other group show in none of the three views.
        /// </summary>
        public List<ExaminationDetailDto> KanaatVeSonuc
        {
            get
            {
                return ExaminationDetail.Where(x => x.ExaminationParameter.ExaminationParameterGroupId == 6).ToList();
            }
        }
  
    }
}
