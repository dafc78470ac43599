using System;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows;

namespace TALTANOR.Viewer.XMLCodesViewer
{
    // Page range aware document paginator class 
    public class PageRangeDocumentPaginator : DocumentPaginator
    {
        /// <summary>
        /// Zero-based, inclusive page indices into the wrapped paginator.
        /// </summary>
        private readonly int _startIndex;
        private readonly int _endIndex;
        private readonly DocumentPaginator _paginator;

        // The range passed to this constructor will be relative to 0..n-1 page numbering 
        // Any valid PageRange object will have lower < upper and will specify page numbers 
        // greater than or equal to 1 (one). 
        public PageRangeDocumentPaginator(
            DocumentPaginator paginator,
            PageRange pageRange)
        {
            _startIndex = pageRange.PageFrom - 1;
            _endIndex = pageRange.PageTo - 1;
            _paginator = paginator;

            // The end is clamped to the last existing page. For pages 3–10 of a 6-page document
            // the indices become 2..5, which is four pages. The clamp uses the page count at
            // construction and is never recomputed.
            _endIndex = Math.Min(_endIndex, _paginator.PageCount - 1);
        }

        // When this user-defined pager is asked for the page at page number index 
        // (0 to n-1 numbering), we need to adjust that request so that we return the 
        // correct document page taking into account the specified custom page range. 
        // For example, if the page range is from page 3 to 5, and this pager is asked 
        // for page number 0, we must return the system page at index 2 to reflect our 
        // page range which is numbered 0 to n-1 for page numbers 1 to n in our end of 
        // the document. Inversely, if we are asked for page index 2 in our custom range, 
        // we must return page index 4 in the underlying source document for paginator. 
        public override DocumentPage GetPage(int pageNumber)
        {
            // There is no bounds check, so callers must stay within 0..PageCount-1.
            return _paginator.GetPage(pageNumber + _startIndex);
        }

        // Indicates if the number of pages reported by this document paginator are 
        // exactly how many pages are there in the generated document. Because the  
        // DocumentPaginator above can be used as a basis to generate another document, 
        // we need to make sure we are passing along exactly how many pages the caller 
        // will get back from us. 
        public override bool IsPageCountValid
        {
            // Reported valid at once, because the count comes only from the fixed bounds and the
            // wrapped count.
            get { return true; }
        }

        // PageCount returns the number of pages available. 
        public override int PageCount
        {
            get
            {
                // A start past the last page gives zero pages, as with pages 8–9 of a 6-page
                // document.
                if (_startIndex > (_paginator.PageCount - 1)) //start is too high, return no pages available 
                    return 0;
                if (_startIndex > _endIndex)
                    return 0; //start is higher than end, return 0 
                // Indices 2..5 give 5 - 2 + 1 = 4 pages.
                return _endIndex - _startIndex + 1; //return the number of pages between start and end 
            }
        }

        // Set and get the size of the page 
        public override Size PageSize
        {
            get
            {
                // Return the page size of the base document pager 
                return _paginator.PageSize;
            }
            // The value is written through to the wrapped paginator. The clamped end index is not
            // adjusted.
            set
            {
                // Pass down the page size to the base document pager 
                _paginator.PageSize = value;
            }
        }

        // Return the element being paginated. 
        public override IDocumentPaginatorSource Source
        {
            get { return _paginator.Source; }
        }
    }
}
