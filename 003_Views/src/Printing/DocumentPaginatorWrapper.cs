/*
 * Wraps an inner paginator so that several of its pages print on one sheet. The constructor and
 * the PageSize setter give the inner paginator the slot size, so it lays out pages that fit one
 * slot. GetPage then stacks the next pagesPerSheet inner pages on a sheet, each shifted down by
 * one slot, and PageCount turns the count of inner pages into a count of sheets.
 */
namespace Views.Printing
{
    using System;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media;

    /// <summary>
    /// Lays the pages of another paginator out on sheets of the given size: each sheet holds
    /// <c>pagesPerSheet</c> pages of the inner document one below the other, inside the margin.
    /// </summary>
    public class DocumentPaginatorWrapper : DocumentPaginator
    {
        private readonly DocumentPaginator _paginator;
        private readonly Size _margin;
        private readonly int _pagesPerSheet;
        private Size _pageSize;

        public DocumentPaginatorWrapper(DocumentPaginator paginator, Size pageSize, Size margin, int pagesPerSheet)
        {
            _paginator = paginator;
            _pageSize = pageSize;
            _margin = margin;
            // Zero or negative counts become 1, which also keeps SlotSize from dividing by zero.
            _pagesPerSheet = Math.Max(1, pagesPerSheet);
            _paginator.PageSize = SlotSize;
        }

        /// <summary>
        /// The size of one inner page on a sheet.
        /// </summary>
        private Size SlotSize => new Size(
            Math.Max(1, _pageSize.Width - 2 * _margin.Width),
            Math.Max(1, (_pageSize.Height - 2 * _margin.Height) / _pagesPerSheet));

        public override DocumentPage GetPage(int pageNumber)
        {
            var sheet = new ContainerVisual();
            for (var i = 0; i < _pagesPerSheet; i++)
            {
                // Sheet 2 with 3 pages per sheet takes inner pages 6, 7 and 8.
                DocumentPage page = _paginator.GetPage(pageNumber * _pagesPerSheet + i);
                if (page == DocumentPage.Missing || page.Visual == null)
                {
                    // Past the last inner page, the sheet ends with fewer slots filled.
                    break;
                }

                // Slot i starts inside the left and top margins, i slot heights down.
                var slot = new ContainerVisual { Transform = new TranslateTransform(_margin.Width, _margin.Height + i * SlotSize.Height) };
                slot.Children.Add(page.Visual);
                sheet.Children.Add(slot);
            }

            return new DocumentPage(sheet, _pageSize, new Rect(_pageSize), new Rect(_margin.Width, _margin.Height, SlotSize.Width, _pageSize.Height - 2 * _margin.Height));
        }

        public override bool IsPageCountValid
        {
            get
            {
                // The inner count is computed on demand, so this wrapper always reports a valid
                // count.
                if (!_paginator.IsPageCountValid)
                {
                    _paginator.ComputePageCount();
                }

                return true;
            }
        }

        public override int PageCount
        {
            get
            {
                if (!_paginator.IsPageCountValid)
                {
                    _paginator.ComputePageCount();
                }

                // Rounds up: 7 inner pages at 3 per sheet make 3 sheets.
                return (_paginator.PageCount + _pagesPerSheet - 1) / _pagesPerSheet;
            }
        }

        public override Size PageSize
        {
            get => _pageSize;
            set
            {
                _pageSize = value;
                // A new sheet size resizes the inner pages to match.
                _paginator.PageSize = SlotSize;
            }
        }

        public override IDocumentPaginatorSource Source => _paginator.Source;
    }
}
