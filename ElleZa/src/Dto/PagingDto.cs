/*
 * Carries totals for paged results: a record count and a page count.
 */
namespace ElleZa.Dto{
    public class PagingDto
    {
        public int RecordCount { get; set; }
        public int PageCount { get; set; }
    }
}
