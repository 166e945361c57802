/*
 * Backs a dialog that accepts or rejects one reservation through UserConnect and shows the outcome
 * in a message box. The constructor stores the selected reservation. Confirm sends only the
 * reservation record. Refuse also sends the code of the chosen reason type and the free-text
 * Reason. ReasonTypeList and ActionType build their fixed option lists on first read and preselect
 * the first entry at that moment. Both operations treat the service reply as success only when it
 * equals Constants.SUCCESS, and return a bool the caller can act on.
 */
using Common;
using Common.Command;
using Common.Event;
using Common.ViewModelBase;
using Model.ServiceConnect;
using Model.UserModels;
using System;
using System.Collections.ObjectModel;

namespace DestineManagement.ViewModel
{
    public class ConfirmQunarOrderVm : BaseViewModel
    {
        #region 属性绑定
        /// <summary>
        /// Backing field for Reason; it stays null until the view writes to it.
        /// </summary>
        private string _reason;
        #endregion

        #region 构造函数
        public ConfirmQunarOrderVm(DestineManagementBusModel model)
        {
            DestineModel = model;
        }
        #endregion
        #region 功能方法
        /// <summary>
        /// 确认预订
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool Confirm(DestineManagementBusModel model)
        {
            // The service answers with a status string; any value other than Constants.SUCCESS is
            // treated as error text and appended to the failure message.
            string confirmResult = UserConnect.ConfirmUReserve(model._Reserve);

            if (confirmResult == Constants.SUCCESS)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "确认订单成功" });
                return true;
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "确认订单失败：" + confirmResult });
                return false;
            }
        }

        /// <summary>
        /// 拒绝预订
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool Refuse(DestineManagementBusModel model)
        {
            // SelectReasonType is never null here, because its getter creates an empty ReasonType.
            // The placeholder entry sets no ReasonCode, so leaving it selected sends whatever an
            // unset ReasonType holds.
            string refuse = UserConnect.RefuseUReserve(model._Reserve, SelectReasonType.ReasonCode, Reason);
            if (refuse == Constants.SUCCESS)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "拒绝订单成功" });
                return true;
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "拒绝订单失败：" + refuse });
                return false;
            }
        }
        #endregion
        #region 页面属性绑定
        /// <summary>
        /// Confirm and Refuse read the reservation from their parameter, not from this property.
        /// </summary>
        private DestineManagementBusModel _DestineModel;
        /// <summary>
        /// 选中的预订单
        /// </summary>
        public DestineManagementBusModel DestineModel
        {
            get { return _DestineModel; }
            set
            {
                _DestineModel = value;
                this.RaisePropertyChanged("DestineModel");
            }
        }

        private ObservableCollection<ReasonType> _reasonTypeList;
        /// <summary>
        /// 原因类型
        /// </summary>
        public ObservableCollection<ReasonType> ReasonTypeList
        {
            get
            {
                if (_reasonTypeList != null)
                {
                    return _reasonTypeList;
                }
                // The list is built only once. The first item is a placeholder with no code, and
                // the listed codes are not consecutive (3 to 9, then 20 and 24); they go to the
                // service as they stand.
                _reasonTypeList = new ObservableCollection<ReasonType> 
                    {
                        new ReasonType{ ReasonValue = "请选择"},
                        new ReasonType{ReasonCode = "3", ReasonValue = "全部满房" },
                        new ReasonType{ReasonCode = "4", ReasonValue = "到店时间过晚" },
                        new ReasonType{ReasonCode = "5", ReasonValue = "价格不符" },
                        new ReasonType{ReasonCode = "6", ReasonValue = "需要担保" },
                        new ReasonType{ReasonCode = "7", ReasonValue = "特殊要求无法满足" },
                        new ReasonType{ReasonCode = "8", ReasonValue = "重复订单" },
                        new ReasonType{ReasonCode = "9", ReasonValue = "其他原因" },
                        new ReasonType{ReasonCode = "20", ReasonValue = "酒店装修/停业"},
                        new ReasonType{ReasonCode = "24", ReasonValue = "部分满房" }
                    };
                // This writes the field directly, bypassing the setter, so no change notification
                // for SelectReasonType is raised. If SelectReasonType was read earlier, the empty
                // instance it created is silently replaced by the placeholder here.
                _selectReasonType = _reasonTypeList[0];
                return _reasonTypeList;
            }
            set
            {
                // Assigning a new list does not reset the current selection.
                _reasonTypeList = value;
                RaisePropertyChanged("ReasonTypeList");
            }
        }

        private ReasonType _selectReasonType;
        /// <summary>
        /// 选择原因类型
        /// </summary>
        public ReasonType SelectReasonType
        {
            // If this is read before ReasonTypeList, the empty ReasonType created here remains the
            // selection until the list is first built.
            get { return _selectReasonType ?? (_selectReasonType = new ReasonType()); }
            set
            {
                _selectReasonType = value;
                RaisePropertyChanged("SelectReasonType");
            }
        }
        /// <summary>
        /// 拒绝原因
        /// </summary>
        public string Reason
        {
            get { return _reason; }
            set
            {
                _reason = value;
                RaisePropertyChanged("Reason");
            }
        }

        private ObservableCollection<String> _actionType;
        /// <summary>
        /// 操作类型集合
        /// </summary>
        public ObservableCollection<String> ActionType
        {
            get
            {
                if (_actionType != null)
                {
                    return _actionType;
                }
                _actionType = new ObservableCollection<String> 
                    {
                        "接受订单",
                        "拒绝订单"
                    };
                // As with the reason list, the first action ("接受订单") becomes the selection without
                // raising a change notification.
                _selectActionType = _actionType[0];
                return _actionType;
            }
            set
            {
                _actionType = value;
                RaisePropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// This stays null until ActionType is read or the view sets a selection.
        /// </summary>
        private String _selectActionType;
        /// <summary>
        /// 选择操作类型
        /// </summary>
        public String SelectActionType
        {
            get { return _selectActionType; }
            set { _selectActionType = value; RaisePropertyChanged("SelectActionType"); }
        }
        #endregion

    }
}
