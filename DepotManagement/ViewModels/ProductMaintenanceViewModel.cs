/*
 * Backs a product-maintenance screen: it loads goods categories from the warehouse service, turns
 * the flat list into a tree under a synthetic "all categories" root, and loads the goods list.
 * Commands let the user add, rename, save, cancel and delete tree nodes in place, and stop, delete
 * or edit goods. Tree editing relies on flags on each category node: IsVisibility marks a node in
 * edit mode, and IsAddFlag marks a node created locally that is not yet on the server.
 * FindDownward and FindDownwardEdit search the tree held in outputList, so Refresh must have run
 * before any tree command. ImportExcelToRoom reads a spreadsheet row by row; for each goods title
 * not yet known, it creates any missing warehouse, category and unit, then saves a store entry and
 * a stock-in record.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Common.Event;
using Common.ShowWindow;
using Common.Utils;
using DepotManagement.ChildWindow;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.WWarehouseService;
using System.Windows;
using Common.ViewModelBase;
using Common;
using System.Windows.Controls;
using Model.HotelService;
using Model.ServiceConnect;
namespace DepotManagement.ViewModels
{
    /// <summary>
    /// 产品维护模块的ViewModel类
    /// </summary>
    public class ProductMaintenanceViewModel:BaseViewModel
    {
        /// <summary>
        /// Backing field for GoodsCategoryList; the getter creates it lazily, so readers never get
        /// null.
        /// </summary>
        private ObservableCollection<WGoodsCategory> _twGoodsCategory1;
        /// <summary>
        /// Backing field for GoodsesList; the getter creates it lazily in the same way.
        /// </summary>
        private ObservableCollection<WGoods> _twGoodsStores;
        /// <summary>
        /// Holds the goods item that the stop and delete handlers last acted on.
        /// </summary>
        private WGoods _addGoods;
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProductMaintenanceViewModel()
        {
            // Loads categories and goods at construction, so outputList already holds a tree
            // before any tree command runs.
            Refresh();
        }

        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        public void Refresh()
        {
            #region 初始化物品类别列表
            // The collection is set to empty first, so if the search below throws, Bind still
            // receives an empty list rather than the previous contents.
            GoodsCategoryList = new ObservableCollection<WGoodsCategory>();
            TWGoodsCategory goodsCategory = new TWGoodsCategory();
            try
            {
                // An empty TWGoodsCategory sets no filter fields. If this returns null, the setter
                // stores null and the lazy getter replaces it with a new empty collection on the
                // next read.
                GoodsCategoryList = WareHouseConnect.SearchWGoodsCategory(goodsCategory);
                if (GoodsCategoryList != null && GoodsCategoryList.Count > 0)
                {
                    foreach (WGoodsCategory tWGGoodsCategoryOrder in GoodsCategoryList)
                    {
                        // Keeps a copy of each loaded title in Old_Cate_Title, so the title the
                        // server returned stays available after the user edits _cate_title in the
                        // tree.
                        tWGGoodsCategoryOrder.Old_Cate_Title = tWGGoodsCategoryOrder._cate_title;
                    }                    
                }
            }
            catch (Exception ex)
            {
                // A failed load is only written to the console; the screen then shows just the
                // synthetic root.
                Console.WriteLine(ex.Message);
            }
            // Bind inserts the synthetic root into GoodsCategoryList itself, so that list ends up
            // with one more item than the server returned.
            outputList = Bind(GoodsCategoryList);
            #endregion

            #region 初始化物品列表 默认为停用的不再上来
            GoodsesList = new ObservableCollection<WGoods>();
            TWGoods tWGoods = new TWGoods();
            try
            {
                // Reloads the full goods list with no category filter, using the same "0" argument
                // as every other goods-list reload in this class.
                GoodsesList = WareHouseConnect.SearchWGoods(tWGoods, "0");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message); 
            }
            #endregion

        }

        #region 属性

        /// <summary>
        /// 类别列表
        /// </summary>
        public ObservableCollection<WGoodsCategory> outputList { get; set; }

        /// <summary>
        /// 递归类别树
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        private ObservableCollection<WGoodsCategory> Bind(ObservableCollection<WGoodsCategory> nodes)
        {
            // This local deliberately shadows the outputList property; the property is only set
            // from the return value.
            var outputList = new ObservableCollection<WGoodsCategory>();

            // The synthetic root has code "0" and parent "-1". Any server category whose parent
            // code is "0", including those the import creates, gets attached under it. Calling
            // Bind twice on the same list would insert a second root.
            nodes.Insert(0, new WGoodsCategory { _cate_code = "0", _cate_title = "全部分类", _parent_cate_code = "-1" });
            // Walks the flat list once. Each parent is searched across the whole flat list, so a
            // child is attached even when it appears before its parent. Example: items [root "0",
            // A parent "0", B parent "A"] give outputList = [root], root's children [A], A's
            // children [B].
            for (int i = 0; i < nodes.Count; i++)
            {
                // Only nodes whose parent is "-1" become top-level entries; normally that is just
                // the synthetic root.
                if (nodes[i]._parent_cate_code == "-1")
                {
                    outputList.Add(nodes[i]);
                }
                else
                {
                    // The search also descends into children already attached. A node whose parent
                    // code matches nothing is silently left out of the tree.
                    WGoodsCategory categories = FindDownward(nodes, nodes[i]._parent_cate_code);
                    if (categories != null)
                    {                       
                        categories.TwGoodsCategories.Add(nodes[i]);  
                    }
                }                
            }
            return outputList;
        }

        /// <summary>
        /// 递归查找物品类别
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private WGoodsCategory FindDownward(ObservableCollection<WGoodsCategory> nodes, string id)
        {
            // Child collections can be null, which ends that branch of the recursion.
            if (nodes == null)
            {
                return null;
            }
            // Depth-first pre-order search: each node is checked before its subtree, and the first
            // match in that order wins, so duplicate codes resolve to the earliest one found.
            for (var i = 0; i < nodes.Count; i++)
            {
                if (nodes[i]._cate_code == id)
                {
                    return nodes[i];
                }
                // Recurses into the child collection. The tree depth sets the recursion depth.
                var result = FindDownward(nodes[i].TwGoodsCategories, id);

                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// 递归查找物品类别
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        private WGoodsCategory FindDownwardEdit(ObservableCollection<WGoodsCategory> nodes)
        {
            // Same depth-first walk as FindDownward, but it matches on the edit flag instead of on
            // a code.
            if (nodes == null)
            {
                return null;
            }
            for (var i = 0; i < nodes.Count; i++)
            {
                // Returns the first node found in edit mode. Callers therefore handle at most one
                // editing node per call, even if several are open.
                if (nodes[i].IsVisibility)
                {
                    return nodes[i];
                }
                var result = FindDownwardEdit(nodes[i].TwGoodsCategories);

                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// 物品类别列表
        /// </summary>
        public ObservableCollection<WGoodsCategory> GoodsCategoryList
        {
            get
            {
                // Lazy creation means bindings and Bind never see a null collection, even after
                // the setter was given null.
                return _twGoodsCategory1 ?? (_twGoodsCategory1 = new ObservableCollection<WGoodsCategory>());
            }
            set
            {
                _twGoodsCategory1 = value;
                RaisePropertyChanged("GoodsCategoryList");
            }
        }

        /// <summary>
        /// 物品列表
        /// </summary>
        public ObservableCollection<WGoods> GoodsesList
        {
            get
            {
                // Same lazy pattern, so Clear in RefreshGoodsList never hits null.
                return _twGoodsStores ?? (_twGoodsStores = new ObservableCollection<WGoods>());
            }
            set
            {
                _twGoodsStores = value;
                RaisePropertyChanged("GoodsesList");
            }
        }        

        /// <summary>
        /// 物品信息
        /// </summary>
        public WGoods AddgGoods
        {
            // Returns a new empty WGoods when nothing has been assigned yet.
            get { return _addGoods ?? (_addGoods = new WGoods()); }
            set
            {
                _addGoods = value;
                RaisePropertyChanged("AddgGoods");
            }
        }

        #endregion

        #region 新增物品

        /// <summary>
        /// 新增命令
        /// </summary>
        /// <param name="obj"></param>
        private void ExecAdd(object obj)
        {
            // Returns silently when the current user lacks the permission code; no message is
            // shown here.
            if (!User.VerifyAuthority(Constants.TSQX0018))
            {
                return;
            }

            var wgoodscategory = obj as WGoodsCategory;
            var addProduct = new WGoods();
            // When the command parameter is a category, the new goods item is pre-filled with its
            // code; any other parameter, including null, opens an empty item.
            if (wgoodscategory != null)
            {
                addProduct = new WGoods { _cate_code = wgoodscategory._cate_code };
            }
            // ShowDialog blocks until the dialog closes, so Refresh below runs only after the user
            // is done.
            var winaddproduct = new AddProduct(addProduct) { Owner = Application.Current.MainWindow };
            winaddproduct.ShowDialog();
            // Refresh rebuilds the whole category tree and goods list whether the dialog saved or
            // not. Any open tree edit and the current category filter are lost.
            Refresh();
        }

        /// <summary>
        /// 能否执行新增命令
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecAdd(object obj)
        {
            // The add command is always enabled; permission is checked only when it executes.
            return true;
        }

        /// <summary>
        /// 新增命令
        /// </summary>
        public DelegateCommand<object> AddCommand
        {
            get
            {
                // Each read of the property builds a new command instance. The same holds for
                // every command property below.
                return new DelegateCommand<object>(ExecAdd, CanExecAdd);
            }
        }

        #endregion 新增物品

        #region 查询物品

        /// <summary>
        /// 选择类别查询下级物品类别和物品
        /// </summary>
        /// <param name="_wgoodscategory"></param>
        public void QueryWGoodsBySelectCategory(WGoodsCategory _wgoodscategory)
        {
            // Called from the view when a category is chosen; null selections are ignored.
            if (_wgoodscategory == null)
            { return; }
            GoodsesList = new ObservableCollection<WGoods>();
            TWGoods tWGoods;
            // A category with parent "-1", normally the synthetic "all categories" root, lists
            // goods with no category filter. Any other category filters by its own code.
            if (_wgoodscategory._parent_cate_code == "-1")
            {
                tWGoods = new TWGoods();
            }
            else
            {
                tWGoods = new TWGoods { _cate_code = _wgoodscategory._cate_code };
            }
            try
            {
                // If the search throws, the list stays empty from the assignment above rather than
                // showing the previous results.
                GoodsesList = WareHouseConnect.SearchWGoods(tWGoods, "0");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);                
            }
        }

        #endregion 查询物品

        #region 编辑物品类型树右键

        /// <summary>
        /// 树中选中项目改变时候的执行
        /// </summary>
        public void ChangedSelectedTreeView()
        {
            // When the tree selection moves, any node still in edit mode is cancelled, the same
            // way CancelTreeViewItemHandle cancels it.
            WGoodsCategory wgoodscategory = FindDownwardEdit(outputList);
            if (wgoodscategory == null)
            {
                return;
            }
            // A node added locally but never saved has no server record, so it is simply detached
            // from its parent.
            if (wgoodscategory.IsAddFlag)
            {
                WGoodsCategory goodsCategory = FindDownward(outputList, wgoodscategory._parent_cate_code);
                if (goodsCategory != null)
                    goodsCategory.TwGoodsCategories.Remove(wgoodscategory);
            }
            else
            {
                // For an existing node, the title is reloaded from the server by code, which
                // discards the unsaved text.
                TWGoodsCategory tWGoodsCategory = new TWGoodsCategory { _cate_code = wgoodscategory._cate_code };
                ObservableCollection<WGoodsCategory> lists = WareHouseConnect.SearchWGoodsCategory(tWGoodsCategory);
                // If several records match, the last one's title wins. If none match, the typed
                // title remains, but the edit mode still closes.
                foreach (WGoodsCategory source in lists)
                {
                    wgoodscategory._cate_title = source._cate_title;
                }
                wgoodscategory.IsVisibility = false;
            }
        }

        /// <summary>
        /// Tree context-menu commands. Each one receives the WGoodsCategory node it was invoked on.
        /// </summary>
        public ICommand AddTreeViewItemCommand
        {
            get { return new DelegateCommand<WGoodsCategory>(AddTreeViewItemHandle); }
        }

        public ICommand DeleteTreeViewItemCommand
        {
            get { return new DelegateCommand<WGoodsCategory>(DeleteTreeViewItemHandle); }
        }

        public ICommand UpdateTreeViewItemCommand
        {
            get { return new DelegateCommand<WGoodsCategory>(UpdateTreeViewItemHandle); }
        }

        public ICommand SaveTreeViewItemCommand
        {
            get { return new DelegateCommand<WGoodsCategory>(SaveTreeViewItemHandle); }
        }

        public ICommand CancelTreeViewItemCommand
        {
            get { return new DelegateCommand<WGoodsCategory>(CancelTreeViewItemHandle); }
        }

        /// <summary>
        /// 新增一个类别
        /// </summary>
        /// <param name="wgoods"></param>
        public void AddTreeViewItemHandle(WGoodsCategory wgoods)
        {
            // Returns silently when no node was passed.
            if (wgoods == null)
            {
                return;
            }
            // The new node takes the clicked node's code as its parent code. Save and Cancel later
            // use that code to find the parent again.
            var item = new WGoodsCategory { _parent_cate_code = wgoods._cate_code }; //说明插入的级别在该类型的下一级
            // Inserted at index 0, so the new node appears first under its parent.
            wgoods.TwGoodsCategories.Insert(0, item);
            item.IsAddFlag = true;
            item.IsVisibility = true;
            item.IsSelected = true;            
        }

        /// <summary>
        /// 删除一个类别
        /// </summary>
        /// <param name="wgoods"></param>
        public void DeleteTreeViewItemHandle(WGoodsCategory wgoods)
        {
            // The confirmation is asked before any other check, so the user confirms even when the
            // deletion is then refused below.
            if (Common.ShowWindow.UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.TOOLTIPDEL) != true)
            {
                return;
            }

            if (wgoods == null)
            {
                return;
            }
            // Deletion is refused while any node in the tree is still being edited or added.
            if (FindDownwardEdit(outputList) != null)
            {
                CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                if (handler != null) handler(null, new EventHandlerArgs { Message = "存在正在编辑或新增的类别" });
                return;
            }
            // A node without an _id has never been saved to the server. A locally added node only
            // gets its _id after a successful save.
            if (wgoods._id == null)
            {
                CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                if (handler != null) handler(null, new EventHandlerArgs { Message = "该类别不存在" });
                return;
            }
            // The parent lookup is needed so the node can be removed from the parent's children
            // once the server deletes it.
            WGoodsCategory parentgoodcategory = FindDownward(outputList, wgoods._parent_cate_code);
            // The delete goes ahead unless the parent has both an empty code and an empty title.
            // The synthetic root has code "0", so top-level categories pass this check.
            if (!(string.IsNullOrEmpty(parentgoodcategory._cate_code) && string.IsNullOrEmpty(parentgoodcategory._cate_title)))
            {
                TWGoodsCategory tWGoodsCategory = new TWGoodsCategory
                {
                    _cate_title = wgoods._cate_title,
                    _cate_code = wgoods._cate_code,
                    _id = wgoods._id,
                    _isChanged = true,
                    _isDeleted = false
                };
                // Sends the code, title and id with _isChanged set; the service's return code
                // decides what the tree does next.
                var returninfo= WareHouseConnect.DeleteWGoodsCategory(tWGoodsCategory);
                // Only SUCCESS removes the node locally. ERROR2 means goods still belong to the
                // category. Any other code counts as a failed delete, and the tree is left as it
                // was.
                if (returninfo.Equals(Constants.SUCCESS))
                {
                    parentgoodcategory.TwGoodsCategories.Remove(wgoods);
                }
                else if(returninfo.Equals(Constants.ERROR2))
                {
                    CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                    if (handler != null) handler(null, new EventHandlerArgs { Message = "该类别下有物品存在"});
                }
                else
                {
                    CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                    if (handler != null) handler(null, new EventHandlerArgs { Message = "保存失败" });
                }
            }
        }

        /// <summary>
        /// 更新类别
        /// </summary>
        /// <param name="wgoods"></param>
        public void UpdateTreeViewItemHandle(WGoodsCategory wgoods)
        {
            if (wgoods == null)
            {
                return;
            }
            // Puts an existing node into edit mode. Clearing IsAddFlag makes Save send an update
            // instead of an insert, and makes Cancel reload the title instead of removing the
            // node.
            wgoods.IsAddFlag = false;
            wgoods.IsVisibility = true;
            wgoods.IsSelected = true;
        }

        /// <summary>
        /// 保存类别
        /// </summary>
        /// <param name="wgoods"></param>
        public void SaveTreeViewItemHandle(WGoodsCategory wgoods)
        {
            if (wgoods == null)
            {
                return;
            }
            // An empty title is rejected before anything else changes, so the node stays in edit
            // mode.
            if (string.IsNullOrEmpty(wgoods._cate_title))
            {
                CustomShowMessage.ShowMessageEventHandler handler1 = CustomShowMessage.ShowMessage;
                if (handler1 != null) handler1(null, new EventHandlerArgs { Message = "请输入类型名称" });
                return;
            }
            // Edit mode closes before the server call, so it stays closed even if the save below
            // fails.
            wgoods.IsVisibility = false;

            //获得拼音首字母
            var getpinyin = new GetPingyin();

            // The parent is found through the parent code set when the node was added. In add mode
            // the new record takes its parent code from this node.
            WGoodsCategory parentgoodscategory = FindDownward(outputList, wgoods._parent_cate_code);
            TWGoodsCategory tWGoodsCategory;
            // New nodes get a fresh code from the serial-number service. Existing nodes send only
            // their id, title and first letters, flagged as changed.
            if (wgoods.IsAddFlag)
            {
                // _first_letter holds the initials computed from the title. The title cannot be
                // empty here because of the check above, so the empty-string branch is not
                // reached.
                tWGoodsCategory = new TWGoodsCategory
                {
                    _cate_code = WareHouseConnect.GetSerialNo(Constants.WFL),
                    _cate_title = wgoods._cate_title,
                    _first_letter = !string.IsNullOrEmpty(wgoods._cate_title) ? getpinyin.Convert(wgoods._cate_title, false) : string.Empty,
                    _hotel_code = wgoods._hotel_code,
                    _id = wgoods._id,
                    _isChanged = false,
                    _isDeleted = false,
                    _parent_cate_code = parentgoodscategory._cate_code
                };
            }
            else
            {
                // The update carries no category code or parent code, so an update cannot move a
                // node within the tree.
                tWGoodsCategory = new TWGoodsCategory
                {
                    _cate_title = wgoods._cate_title,
                    _first_letter = !string.IsNullOrEmpty(wgoods._cate_title) ? getpinyin.Convert(wgoods._cate_title, false) : string.Empty,
                    _id = wgoods._id,
                    _isChanged = true,
                    _isDeleted = false
                };
            }
            // Return codes: ERROR0 means the save failed, ERROR2 means the title already exists,
            // and any other value counts as success.
            var returninfo = WareHouseConnect.UpdateorAddWGoodsCategory(tWGoodsCategory);
            // On failure the node keeps the typed title and, because edit mode is already closed,
            // shows it as if saved.
            if (returninfo.Equals(Constants.ERROR0))
            {
                CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                if (handler != null) handler(null, new EventHandlerArgs { Message = "保存失败" });
            }
            else if(returninfo.Equals(Constants.ERROR2))
            {
                CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                if (handler != null) handler(null, new EventHandlerArgs { Message = "该类别已存在" });
            }
            else
            {
                CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                if (handler != null) handler(null, new EventHandlerArgs { Message = Constants.SUCCESS });

                // After an insert succeeds, the new record is read back by its code to get the
                // server-assigned _id. Delete needs that _id.
                if (wgoods.IsAddFlag)
                {
                    var queryCategory =
                        new TWGoodsCategory { _cate_code = tWGoodsCategory._cate_code };
                    ObservableCollection<WGoodsCategory> lists = WareHouseConnect.SearchWGoodsCategory(queryCategory);
                    // First() throws if the read-back returns nothing, and that exception is not
                    // caught here.
                    wgoods._id = lists.First()._id;
                    wgoods._cate_code = lists.First()._cate_code;
                }
                
            }
        }

        /// <summary>
        /// 取消编辑
        /// </summary>
        /// <param name="wgoods"></param>
        public void CancelTreeViewItemHandle(WGoodsCategory wgoods)
        {
            if (wgoods == null)
            {
                return;
            }
            // Cancelling a node that was never saved removes it. Cancelling an existing node
            // restores its server title, as in ChangedSelectedTreeView.
            if (wgoods.IsAddFlag)
            {
                WGoodsCategory goodsCategory = FindDownward(outputList, wgoods._parent_cate_code);
                if (goodsCategory != null)
                    goodsCategory.TwGoodsCategories.Remove(wgoods);
            }
            else
            {
                // Looks up the category by code; the last matching record's title replaces the
                // unsaved one.
                TWGoodsCategory tWGoodsCategory = new TWGoodsCategory { _cate_code = wgoods._cate_code };
                ObservableCollection<WGoodsCategory> lists = WareHouseConnect.SearchWGoodsCategory(tWGoodsCategory);
                foreach (WGoodsCategory source in lists)
                {
                    wgoods._cate_title = source._cate_title;
                }
                wgoods.IsVisibility = false;
            }
        }

        #endregion 编辑物品类型树右键

        #region 编辑物品右键

        /// <summary>
        /// 停用
        /// </summary>
        public ICommand StopItemCommand
        {
            // Goods context-menu commands. Each one receives the WGoods row it was invoked on.
            get { return new DelegateCommand<WGoods>(ExcuteStopCommand); }
        }

        /// <summary>
        /// 删除
        /// </summary>
        public ICommand DeleteItemCommand
        {
            get { return new DelegateCommand<WGoods>(ExcuteDelCommand); }
        }

        /// <summary>
        /// 修改
        /// </summary>
        public ICommand UpdateItemCommand
        {
            get { return new DelegateCommand<WGoods>(UpdateItemHandle); }
        }


        /// <summary>
        /// Opens the add/edit dialog on the selected goods item itself, not on a new instance.
        /// </summary>
        private void UpdateItemHandle(WGoods obj)
        {
            var wgoods = obj;
            var addproduct = new AddProduct(wgoods) { Owner = Application.Current.MainWindow };
            // The header is changed so the same dialog reads as an edit of the goods.
            addproduct.Header = "修改货品";
            addproduct.ShowDialog();
            // Reloads all goods with no category filter, so a category selection made before is no
            // longer applied.
            RefreshGoodsList();
        }

        /// <summary>
        /// Toggles the stop flag: an item with _stop 1 is sent with 0, and any other value,
        /// including -1, is sent with 1. Only the id and the new flag are sent.
        /// </summary>
        public void ExcuteStopCommand(WGoods obj)
        {
            AddgGoods = obj;
            TWGoods tWGoods = new TWGoods { _id = AddgGoods._id };
            // Example: an item with _stop 0 is sent as _stop 1, and the next call sends it back as
            // 0.
            if (AddgGoods._stop == 1)
            {
                tWGoods = new TWGoods { _id = AddgGoods._id, _stop = 0 };
            }
            else
            {
                tWGoods = new TWGoods { _id = AddgGoods._id, _stop = 1 };
            }
            // The service returns a bool. On failure a message is shown and the list is not
            // reloaded.
            var result = WareHouseConnect.UpdateWGoods(tWGoods);
            if (!result)
            {
                CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                if (handler != null) handler(null, new EventHandlerArgs { Message = "操作失败" });
            }
            else
            {
                RefreshGoodsList();
            }
        }

        /// <summary>
        /// 刷新货品物品
        /// </summary>
        private void RefreshGoodsList()
        {
            // Clearing first empties the bound view at once, so it stays empty if the search below
            // throws.
            GoodsesList.Clear();  //先清除列表
            TWGoods tWGoods = new TWGoods();
            try
            {
                GoodsesList = WareHouseConnect.SearchWGoods(tWGoods, "0");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Deletes a goods item after confirmation. The record is kept and marked, not removed.
        /// </summary>
        public void ExcuteDelCommand(WGoods obj)
        {
            if (Common.ShowWindow.UMessageBox.Show(Constants.TOOLTIPTITLE, Constants.TOOLTIPDEL) != true)
            {
                return;
            }
            AddgGoods = obj;
            // Deletion sets _stop to -1 through the same update call that the stop toggle uses.
            TWGoods tWGoods = new TWGoods { _id = AddgGoods._id, _stop = -1 };
            var result = WareHouseConnect.UpdateWGoods(tWGoods);
            if (!result)
            {
                CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                if (handler != null) handler(null, new EventHandlerArgs { Message = "删除失败" });
            }
            else
            {
                RefreshGoodsList();
            }
        }

        #endregion 编辑物品右键


        #region 物品批量导入酒店房间

        /// <summary>
        /// Backing field for IsImportOk; it is reset on every import.
        /// </summary>
        private bool isImportOk;

        /// <summary>
        /// 导入成功
        /// </summary>
        public bool IsImportOk
        {
            get { return isImportOk; }
            set
            {
                isImportOk = value;
                RaisePropertyChanged("IsImportOk");
            }
        }

        /// <summary>
        /// 导入
        /// </summary>
        public bool ImportExcelToRoom(string excelFilePath)
        {
            // Starts as true and is set to false only when an exception escapes the row loop.
            bool isimportok = true;
            string hotelcode = User.GetUser()._hotel_code;
            GetPingyin getpinyin = new GetPingyin();

            string str = excelFilePath;

            //1 由excel表格转化为System.Data.DataTable数据类型，以便于准确数据
            var dataTable = GetDataFromExcelToDataTableByCOM.ExcelToDateTable(str);

            // Reading the spreadsheet happens before this try, so its exceptions reach the caller.
            // If it returns null, the Rows access below throws here and is caught.
            try
            {
                //遍历Datatable
                if (dataTable.Rows.Count > 0)
                {
                    //申明并实刻货品类与入库类，以作为之后的赋值
                    for (var i = 0; i < dataTable.Rows.Count; i++)
                    {
                        //申明并实刻 物品类，入库类，入库明细类类实刻，以便作为赋值
                        var wgoods = new TWGoods();
                        var tWGoodsStore = new TWGoodsStore();
                        var tWGoodsInDetail = new TWGoodsInDetail();
                        var tgoodsin = new TWGoodsIn();


                        // Looks up goods by the row's 名称 (name) column with the "1" argument. When
                        // a match exists, the whole row is skipped: no stock is added to existing
                        // goods.
                        var wgoodsList =
                            WareHouseConnect.SearchWGoods(
                                new TWGoods { _goods_title = dataTable.Rows[i]["名称"].ToString() }, "1");

                        #region 物品判断 不存在则创建物品

                        // Everything below runs only for titles that are not yet known. Missing
                        // warehouse, category and unit records are created in that order before
                        // the goods are saved.
                        if (wgoodsList.Count <= 0)
                        {
                            #region 判断仓库是否存在

                            // Looks up the warehouse by the current hotel and the row's 仓库
                            // (warehouse) column.
                            var twwarehouse =
                                WareHouseConnect.SearchWWarehouse(new TWWarehouse
                                {
                                    _hotel_code = hotelcode,
                                    _warehouse_title = dataTable.Rows[i]["仓库"].ToString()
                                }, "1");
                            // A new warehouse code is generated and written to the store, stock-in
                            // detail and stock-in records before the warehouse itself is saved.
                            // The return value of that save is not checked.
                            if (!twwarehouse.Any())
                            {
                                var tempWarehousecode = WareHouseConnect.GetSerialNo(Constants.WCK);
                                tWGoodsStore._warehouse_code = tempWarehousecode;
                                tWGoodsInDetail._warehouse_code = tempWarehousecode;
                                tgoodsin._warehouse_code = tempWarehousecode;
                                //1 保存仓库
                                var tWwarehouse = new TWWarehouse
                                { _warehouse_code = tempWarehousecode, _hotel_code = hotelcode, _warehouse_title = dataTable.Rows[i]["仓库"].ToString(), _temp = 0, _stop = 0 };
                                WareHouseConnect.UpdateorAddWWarehouse(tWwarehouse);

                            }
                            else
                            {
                                tWGoodsStore._warehouse_code = twwarehouse.First()._warehouse_code;
                                tWGoodsInDetail._warehouse_code = twwarehouse.First()._warehouse_code;
                                tgoodsin._warehouse_code = twwarehouse.First()._warehouse_code;
                            }

                            #endregion


                            #region 类别判断 不存在则创建物品类别

                            // Looks up the category by title and hotel. This call returns an
                            // array, so it is tested with Length rather than Count.
                            var twwarehouse1 = WareHouseConnect.SearchWGoodsCategory1(new TWGoodsCategory { _cate_title = dataTable.Rows[i]["类别"].ToString(), _hotel_code = hotelcode });

                            if (twwarehouse1.Length == 0)
                            {
                                var twGoodsCategory = new TWGoodsCategory();
                                twGoodsCategory._hotel_code = hotelcode;
                                //如果是物品类别表的时候才添加类型编号、首字母和父id
                                twGoodsCategory._cate_code = WareHouseConnect.GetSerialNo(Constants.WFL);
                                twGoodsCategory._cate_title = dataTable.Rows[i]["类别"].ToString();
                                twGoodsCategory._first_letter = getpinyin.Convert(dataTable.Rows[i]["类别"].ToString(), false);
                                // Imported categories get parent code "0", so after Bind they
                                // appear directly under the synthetic "all categories" root.
                                twGoodsCategory._parent_cate_code = "0";
                                wgoods._cate_code = twGoodsCategory._cate_code;
                                WareHouseConnect.UpdateorAddWGoodsCategory(twGoodsCategory);
                            }
                            else
                            {
                                wgoods._cate_code = twwarehouse1.First()._cate_code;
                            }

                            #endregion
                            //获取到物品单位列表
                            //查询数据库中是否存在该单位，如果存在返回单位编号唯一的那条记录，
                            //如果不存在，创建该物品单位并且并返回
                            var wgoodsunit =
                                WareHouseConnect.SearchWGoodsUnit(new TWGoodsUnit
                                {
                                    _unit_title = dataTable.Rows[i]["单位"].ToString()
                                });
                            // The unit is matched by title only, with no hotel code; the first
                            // match's code is used.
                            if (wgoodsunit.Count <= 0)
                            {
                                //创建物品单位
                                var tempgoodsunit = WareHouseConnect.GetSerialNo(Constants.WDW);
                                var tempgoodsunittitle = dataTable.Rows[i]["单位"].ToString();
                                wgoods._unit_code = tempgoodsunit;
                                WareHouseConnect.UpdateorAddWGoodsUnit(new TWGoodsUnit
                                {
                                    _unit_code = tempgoodsunit,
                                    _unit_title = tempgoodsunittitle
                                });
                            }
                            else
                            {
                                wgoods._unit_code = wgoodsunit.First()._unit_code;
                            }

                            #region 门店物品

                            //获取物品编号
                            var tempgoodscode = WareHouseConnect.GetSerialNo(Constants.WHP);
                            tWGoodsStore._goods_code = tempgoodscode;
                            tWGoodsStore._hotel_code = hotelcode;
                            // Stock value = reference price × quantity, computed in decimal; empty
                            // cells count as 0. Example: 参考价 2.5 and 数量 4 give 10.
                            tWGoodsStore._total_amount =
                                (dataTable.Rows[i]["参考价"] is DBNull ? 0 : Convert.ToDecimal(dataTable.Rows[i]["参考价"])) *
                                (dataTable.Rows[i]["数量"] is DBNull ? 0 : Convert.ToDecimal(dataTable.Rows[i]["数量"]));
                            tWGoodsStore._store_num = dataTable.Rows[i]["数量"] is DBNull
                                ? 0
                                : Convert.ToDouble(
                                    dataTable.Rows[i]["数量"]);
                            //将对象插入数据库门店物品表
                            WareHouseConnect.SaveWGoodsStore(tWGoodsStore);
                            #endregion

                            wgoods._goods_code = tempgoodscode;
                            // These cells are compared with null, not DBNull. Empty cells still
                            // become "", because DBNull's ToString returns an empty string.
                            wgoods._barcode = dataTable.Rows[i]["条形码"] == null
                                ? ""
                                : dataTable.Rows[i]["条形码"].ToString();
                            wgoods._goods_title = dataTable.Rows[i]["名称"].ToString();
                            wgoods._spell = getpinyin.Convert(dataTable.Rows[i]["名称"].ToString(), false);
                            wgoods._mini_sale = 1;
                            wgoods._hotel_code = hotelcode;
                            wgoods._mini_price = dataTable.Rows[i]["售价"] is DBNull
                                ? 0
                                : Convert.ToSingle(
                                    dataTable.Rows[i]["售价"]);
                            wgoods._mini_in_price = dataTable.Rows[i]["内部价"] is DBNull
                                ? 0
                                : Convert.ToSingle(
                                    dataTable.Rows[i]["内部价"]);
                            wgoods._ref_price = dataTable.Rows[i]["参考价"] is DBNull
                                ? 0
                                : Convert.ToSingle(
                                    dataTable.Rows[i]["参考价"]);
                            wgoods._remark = dataTable.Rows[i]["备注"] == null
                                ? ""
                                : dataTable.Rows[i]["备注"].ToString();
                            wgoods._sale = 1;
                            // New goods are saved with _stop 1, the same value the stop toggle
                            // treats as stopped.
                            wgoods._stop = 1;

                            // The sales point code comes from the hotel settlement search, using
                            // the row's 销售点 (sales point) name. When no record matches,
                            // FirstOrDefault gives null and _sale_size is null.
                            var tempsettlecode =
                                HotelConnect.SearchHSettlement(new THSettlement
                                {
                                    _parent_code = "'YW-SR-XF'",
                                    _name = dataTable.Rows[i]["销售点"].ToString()
                                }).FirstOrDefault()?._code;

                            // _sale_size is filled with the settlement code found above, not with
                            // a size value.
                            wgoods._sale_size = tempsettlecode;
                            wgoods._sale_byzero = 0;

                            #region 入库模块

                            //创建入库编号
                            var tempgoodsincode = WareHouseConnect.GetSerialNo(Constants.WRKD);
                            // The stock-in record carries exactly one detail line for the new
                            // goods.
                            TWGoodsInDetail[] tWGoodsInDetail_s = new TWGoodsInDetail[1];
                            //申明创建入库
                            tgoodsin._hotel_code = hotelcode;
                            tgoodsin._in_code = tempgoodsincode;
                            // The same price × quantity as the store total, but computed in float,
                            // so the two values can differ slightly by rounding.
                            tgoodsin._in_money = (dataTable.Rows[i]["参考价"] is DBNull ? 0 : Convert.ToSingle(dataTable.Rows[i]["参考价"])) *
                                                 (dataTable.Rows[i]["数量"] is DBNull ? 0 : Convert.ToSingle(dataTable.Rows[i]["数量"]));
                            tgoodsin._in_time = DateTime.Now;
                            // In-type "2" and rebate 100 are fixed for every imported row.
                            tgoodsin._in_type = "2";
                            tgoodsin._creater = User.GetUser()._name;
                            tgoodsin._rebate = 100;
                            //保存入库详细类型
                            tWGoodsInDetail._goods_code = tempgoodscode;
                            tWGoodsInDetail._hotel_code = hotelcode;
                            tWGoodsInDetail._in_price = dataTable.Rows[i]["参考价"] is DBNull
                                ? 0
                                : Convert.ToSingle(
                                    dataTable.Rows[i]
                                        ["参考价"]);
                            tWGoodsInDetail._in_code = tempgoodsincode;
                            tWGoodsInDetail._goods_num = dataTable.Rows[i]["数量"] is DBNull ? 0 : Convert.ToDouble(dataTable.Rows[i]["数量"]);

                            // The reference price is read again for the unit-account record; an
                            // empty cell gives 0.
                            float? refPrice = dataTable.Rows[i]["参考价"] is DBNull
                                ? 0
                                : Convert.ToSingle(
                                    dataTable.Rows[i]["参考价"]);
                            tWGoodsInDetail_s[0] = tWGoodsInDetail;
                            var unitaccount = new TWUnitAccount { _price = refPrice };
                            try
                            {
                                // The goods, stock-in record, detail line and unit account are
                                // saved in one call. The store entry was already saved above, so
                                // it stays even if this call fails.
                                var temp = WareHouseConnect.SaveWGoods_in(wgoods, tgoodsin, tWGoodsInDetail_s,
                                    unitaccount);
                                // Any result other than "1" moves on to the next row. The same
                                // thing happens when this call throws, because the empty catch
                                // below swallows the exception.
                                if (temp != "1")
                                {
                                    continue;
                                }
                            }
                            catch
                            {

                            }

                            #endregion
                        }
                        #endregion

                    }
                }
                // Set to true only after every row has been processed; rows that failed inside the
                // inner try do not change it.
                IsImportOk = true;
                
            }
            catch (Exception)
            {
                // Any other exception, such as a missing column or a value that fails to convert,
                // stops the import at that row. Rows saved before it stay saved.
                IsImportOk = false;
                isimportok = false;
            }
            // The return value always equals IsImportOk as set during this call.
            return isimportok;
        }

        #endregion

    }
}
