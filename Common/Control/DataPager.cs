/*
 * Provides a horizontal pager with previous and next buttons around a page label, plus the event
 * arguments that carry the new page number. Button clicks go through ChangePage, which updates
 * PageIndex (and so the label) and then raises PageChanged. Setting PageIndex from code only
 * updates the label and raises no event.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Common.Control
{
    /// <summary>
    /// 翻页参数
    /// </summary>
    public class PageChangedEventArgs : EventArgs
    {
        public PageChangedEventArgs(int currentPageIndex)
        {
            CurrentPageIndex = currentPageIndex;
        }

        public int CurrentPageIndex { get; private set; }
    }

    /// <summary>
    /// 分页器：上一页、当前页、下一页；翻页时触发 PageChanged
    /// </summary>
    public class DataPager : StackPanel
    {
        private readonly TextBlock _pageText = new TextBlock { Margin = new Thickness(8, 0, 8, 0), VerticalAlignment = VerticalAlignment.Center };
        private int _pageIndex = Constants.PageIndex;

        public DataPager()
        {
            Orientation = Orientation.Horizontal;
            HorizontalAlignment = HorizontalAlignment.Right;
            PageSize = Constants.Pagesize;
            Button previous = new Button { Content = "上一页" };
            previous.Click += (s, e) => ChangePage(PageIndex - 1);
            Button next = new Button { Content = "下一页" };
            next.Click += (s, e) => ChangePage(PageIndex + 1);
            Children.Add(previous);
            Children.Add(_pageText);
            Children.Add(next);
            ShowPage();
        }

        public event EventHandler<PageChangedEventArgs> PageChanged;

        /// <summary>
        /// 当前页（从 1 起）
        /// </summary>
        public int PageIndex
        {
            get { return _pageIndex; }
            set
            {
                _pageIndex = value;
                ShowPage();
            }
        }

        public int PageSize { get; set; }

        private void ChangePage(int pageIndex)
        {
            // Only pages below 1 are rejected, so Previous on page 1 does nothing. The pager holds
            // no total count, so Next is not capped here.
            if (pageIndex < 1)
            {
                return;
            }
            PageIndex = pageIndex;
            // Copying the handler to a local keeps an unsubscribe between the null check and the
            // call from causing a null call.
            EventHandler<PageChangedEventArgs> handler = PageChanged;
            if (handler != null)
            {
                handler(this, new PageChangedEventArgs(pageIndex));
            }
        }

        private void ShowPage()
        {
            _pageText.Text = "第 " + _pageIndex + " 页";
        }
    }
}
