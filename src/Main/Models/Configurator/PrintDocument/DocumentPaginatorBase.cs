using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace IxviDor.Main.Models.Configurator.PrintDocument
{
    /// <summary>
    ///     This class holds all pages which are needed for a print job.
    ///     This class is derived from DocumentPaginator to get a general
    ///     structure for all pages usable for printing.
    /// </summary>
    public abstract class DocumentPaginatorBase : DocumentPaginator
    {
        /// <summary>
        ///     Holds all pages, which a required for printing.
        /// </summary>
        protected readonly List<Grid> _pages = new List<Grid>();

        /// <summary>
        ///     This is the time to get data from any source and construct the pages to print.
        /// </summary>
        public abstract void InitializePages();

        public override DocumentPage GetPage(int pageNumber)
        {
            // pageNumber is a zero-based index into _pages. An index out of range throws.
            return new DocumentPage(_pages[pageNumber], PageSize, new Rect(0, 0, 10, 10), new Rect());
        }


        public override bool IsPageCountValid => true;

        public override int PageCount => _pages.Count;

        public override IDocumentPaginatorSource Source => null;

        /// <summary>
        ///     Returns DinA4 quer.
        /// </summary>
        public override Size PageSize
        {
            // A4 landscape in WPF units of 1/96 inch: 297 mm / 25.4 * 96 = 1122.52 and 210 mm
            // gives 793.70.
            get => new Size(1122.51968503937, 793.7007874015748);
            // The page size is fixed, and setting it always throws.
            set => throw new Exception("Missing implementation");
        }

        /// <summary>
        ///     Build a page from the given view so it can be printed.
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        protected Grid BuildPageFromView(UserControl view)
        {
            var grid = new Grid() { Margin = new Thickness(20) };
            grid.Children.Add(view);

            // The grid is never shown on screen, so layout is forced here. Otherwise the page
            // would be written without a size. The 20-unit margin lies inside the full page size.
            grid.Measure(PageSize);
            grid.Arrange(new Rect(new Point(), PageSize));
            grid.Measure(PageSize);
            grid.UpdateLayout();
            return grid;
        }
    }
}
