// Stand-in for Telerik UI for WPF (not served), written from the project's callers: RadGridView as a WPF DataGrid
// whose rows are GridViewRow, with the Telerik-style selection, row-details events and column types the views use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class RadGridView : DataGrid
    {
        public static readonly DependencyProperty CanUserFreezeColumnsProperty = DependencyProperty.Register("CanUserFreezeColumns", typeof(bool), typeof(RadGridView), new PropertyMetadata(true));
        public static readonly DependencyProperty CanUserInsertRowsProperty = DependencyProperty.Register("CanUserInsertRows", typeof(bool), typeof(RadGridView),
            new PropertyMetadata(false, (d, e) => ((DataGrid)d).CanUserAddRows = (bool)e.NewValue));
        /// <summary>
        /// IsFilteringAllowed, ShowGroupPanel and CanUserFreezeColumns are only stored. This grid
        /// has no filtering, grouping panel or column freezing, which Telerik's RadGridView
        /// provides.
        /// </summary>
        public static readonly DependencyProperty IsFilteringAllowedProperty = DependencyProperty.Register("IsFilteringAllowed", typeof(bool), typeof(RadGridView), new PropertyMetadata(true));
        public static readonly DependencyProperty ShowGroupPanelProperty = DependencyProperty.Register("ShowGroupPanel", typeof(bool), typeof(RadGridView), new PropertyMetadata(true));
        public static readonly DependencyProperty RowIndicatorVisibilityProperty = DependencyProperty.Register("RowIndicatorVisibility", typeof(Visibility), typeof(RadGridView),
            new PropertyMetadata(Visibility.Visible, (d, e) => ((DataGrid)d).HeadersVisibility = (Visibility)e.NewValue == Visibility.Visible
                ? ((DataGrid)d).HeadersVisibility | DataGridHeadersVisibility.Row : ((DataGrid)d).HeadersVisibility & ~DataGridHeadersVisibility.Row));

        private readonly ObservableCollection<object> selectedItems = new ObservableCollection<object>();
        private bool syncing;

        public RadGridView()
        {
            CanUserAddRows = false;
            selectedItems.CollectionChanged += SelectedItems_CollectionChanged;
            base.RowDetailsVisibilityChanged += (s, e) =>
            {
                if (RowDetailsVisibilityChanged != null)
                {
                    RowDetailsVisibilityChanged(this, new GridViewRowDetailsEventArgs(e.Row as GridViewRow, e.Row.DetailsVisibility));
                }
            };
        }

        public bool CanUserFreezeColumns
        {
            get { return (bool)GetValue(CanUserFreezeColumnsProperty); }
            set { SetValue(CanUserFreezeColumnsProperty, value); }
        }

        public bool CanUserInsertRows
        {
            get { return (bool)GetValue(CanUserInsertRowsProperty); }
            set { SetValue(CanUserInsertRowsProperty, value); }
        }

        public bool IsFilteringAllowed
        {
            get { return (bool)GetValue(IsFilteringAllowedProperty); }
            set { SetValue(IsFilteringAllowedProperty, value); }
        }

        public bool ShowGroupPanel
        {
            get { return (bool)GetValue(ShowGroupPanelProperty); }
            set { SetValue(ShowGroupPanelProperty, value); }
        }

        public Visibility RowIndicatorVisibility
        {
            get { return (Visibility)GetValue(RowIndicatorVisibilityProperty); }
            set { SetValue(RowIndicatorVisibilityProperty, value); }
        }

        // 选中项集合：增删会反映到表格的选中状态
        public new ObservableCollection<object> SelectedItems
        {
            get { return selectedItems; }
        }

        public new GridViewColumn CurrentColumn
        {
            get { return base.CurrentColumn as GridViewColumn; }
        }

        public new event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        public new event EventHandler<GridViewRowDetailsEventArgs> RowDetailsVisibilityChanged;

        public event EventHandler<RowDetailsVisibilityChangingEventArgs> RowDetailsVisibilityChanging;

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new GridViewRow();
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (!syncing)
            {
                syncing = true;
                foreach (object item in e.RemovedItems)
                {
                    selectedItems.Remove(item);
                }
                foreach (object item in e.AddedItems)
                {
                    selectedItems.Add(item);
                }
                syncing = false;
            }
            if (SelectionChanged != null)
            {
                SelectionChanged(this, new SelectionChangeEventArgs(e.RemovedItems.Cast<object>().ToList(), e.AddedItems.Cast<object>().ToList()));
            }
        }

        private void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (syncing)
            {
                return;
            }
            syncing = true;
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                UnselectAll();
            }
            if (e.OldItems != null)
            {
                foreach (object item in e.OldItems)
                {
                    base.SelectedItems.Remove(item);
                }
            }
            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    if (SelectionMode == DataGridSelectionMode.Single)
                    {
                        SelectedItem = item;
                    }
                    else
                    {
                        base.SelectedItems.Add(item);
                    }
                }
            }
            syncing = false;
        }

        // 行详情切换：先发 Changing（可被取消），再切换
        internal void ToggleRowDetails(GridViewRow row)
        {
            var args = new RowDetailsVisibilityChangingEventArgs(row);
            if (RowDetailsVisibilityChanging != null)
            {
                RowDetailsVisibilityChanging(this, args);
            }
            if (!args.Cancel)
            {
                row.DetailsVisibility = row.DetailsVisibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            }
        }
    }

    public class SelectionChangeEventArgs : EventArgs
    {
        public SelectionChangeEventArgs(IList<object> removedItems, IList<object> addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList<object> AddedItems { get; private set; }

        public IList<object> RemovedItems { get; private set; }
    }

    public class RadRowItem : DataGridRow
    {
    }

    // 模板列：单元格内容来自 CellTemplate，外包一层 GridViewCell
    public class GridViewColumn : DataGridTemplateColumn
    {
        // 列是否显示：对应 DataGrid 列的 Visibility
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(GridViewColumn),
            new PropertyMetadata(true, (d, e) => ((DataGridColumn)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            return new GridViewCell { Content = GenerateCellContent(cell, dataItem) };
        }

        protected virtual FrameworkElement GenerateCellContent(DataGridCell cell, object dataItem)
        {
            return base.GenerateElement(cell, dataItem);
        }
    }

    // 数据列：无 CellTemplate 时按 DataMemberBinding 显示文本，可编辑时用文本框
    public class GridViewDataColumn : GridViewColumn
    {
        private Binding dataMemberBinding;

        public Binding DataMemberBinding
        {
            get { return dataMemberBinding; }
            set
            {
                dataMemberBinding = value;
                if (value != null && value.Path != null && string.IsNullOrEmpty(SortMemberPath))
                {
                    SortMemberPath = value.Path.Path;
                }
            }
        }

        protected override FrameworkElement GenerateCellContent(DataGridCell cell, object dataItem)
        {
            if (CellTemplate != null || DataMemberBinding == null)
            {
                return base.GenerateCellContent(cell, dataItem);
            }
            var text = new TextBlock();
            text.SetBinding(TextBlock.TextProperty, DataMemberBinding);
            return text;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            if (CellEditingTemplate != null || DataMemberBinding == null)
            {
                return base.GenerateEditingElement(cell, dataItem);
            }
            var box = new TextBox();
            box.SetBinding(TextBox.TextProperty, DataMemberBinding);
            return box;
        }
    }

    // 超链接列：单元格显示为 HyperlinkButton，点击冒泡为 Hyperlink.Click
    public class GridViewHyperlinkColumn : GridViewDataColumn
    {
        protected override FrameworkElement GenerateCellContent(DataGridCell cell, object dataItem)
        {
            if (CellTemplate != null)
            {
                return base.GenerateCellContent(cell, dataItem);
            }
            var run = new Run();
            if (DataMemberBinding != null)
            {
                run.SetBinding(Run.TextProperty, DataMemberBinding);
            }
            // The hyperlink gets no target address, so clicking it only raises its Click event.
            // Telerik's column navigates to the address from its NavigateUrl settings.
            return new HyperlinkButton(new Hyperlink(run));
        }
    }

    // 超链接按钮：Hyperlink 的父元素
    public class HyperlinkButton : TextBlock
    {
        public HyperlinkButton(Hyperlink hyperlink) : base(hyperlink)
        {
        }
    }

    // 行详情开关列
    public class GridViewToggleRowDetailsColumn : GridViewColumn
    {
        public GridViewToggleRowDetailsColumn()
        {
            IsReadOnly = true;
        }

        protected override FrameworkElement GenerateCellContent(DataGridCell cell, object dataItem)
        {
            var toggle = new ToggleButton { Content = "+" };
            toggle.Click += (s, e) =>
            {
                var row = DataGridRow.GetRowContainingElement(toggle) as GridViewRow;
                var grid = DataGridOwner as RadGridView;
                if (row != null && grid != null)
                {
                    grid.ToggleRowDetails(row);
                    toggle.IsChecked = row.DetailsVisibility == Visibility.Visible;
                    toggle.Content = toggle.IsChecked == true ? "-" : "+";
                }
            };
            return toggle;
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRow : RadRowItem
    {
    }

    // 单元格内容的外层：IsCurrent 即表格的当前单元格
    public class GridViewCell : ContentControl
    {
        public bool IsCurrent
        {
            get
            {
                DataGridCell cell = this.ParentOfType<DataGridCell>();
                DataGrid grid = cell == null ? null : cell.ParentOfType<DataGrid>();
                return grid != null && grid.CurrentCell.Column == cell.Column && Equals(grid.CurrentCell.Item, cell.DataContext);
            }
            set
            {
                DataGridCell cell = this.ParentOfType<DataGridCell>();
                DataGrid grid = cell == null ? null : cell.ParentOfType<DataGrid>();
                if (value && grid != null)
                {
                    grid.CurrentCell = new DataGridCellInfo(cell);
                }
            }
        }
    }

    public class GridViewRowDetailsEventArgs : EventArgs
    {
        public GridViewRowDetailsEventArgs(GridViewRow row, Visibility? visibility)
        {
            Row = row;
            Visibility = visibility;
        }

        public GridViewRow Row { get; private set; }

        public Visibility? Visibility { get; private set; }
    }

    public class RowDetailsVisibilityChangingEventArgs : EventArgs
    {
        public RowDetailsVisibilityChangingEventArgs(GridViewRow row)
        {
            Row = row;
        }

        public GridViewRow Row { get; private set; }

        public bool Cancel { get; set; }
    }

    /// <summary>
    /// This carries no AddedCells or RemovedCells, unlike Telerik's class of this name.
    /// </summary>
    public class GridViewSelectedCellsChangedEventArgs : EventArgs
    {
    }

    public class GridViewBeginningEditRoutedEventArgs : RadRoutedEventArgs
    {
        public GridViewBeginningEditRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }
    }
}
