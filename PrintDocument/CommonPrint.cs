/*
 * Prints hotel bills as WPF flow documents. Print maps a bill type code to a renderer and a
 * per-type method. That method adjusts the supplied model from server system constants and local
 * settings, then calls PrintSetting, which always asks, or IsPrintSetting, which obeys an
 * off/ask/print switch that printOptions can override. Both resolve a XAML template path through
 * SetPrintFormatAndTemplate and hand over to PrintDoc and RealPrint, which preview or send the job
 * to the configured queue and then save print history. IsPrint applies the same switch rules but
 * only returns the decision.
 */
using Common.Event;
using Model.HotelService;
using Model.ServiceConnect;
using PrintDocument.DocumentRenderer;
using PrintDocument.PrintModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using Common;
using Common.ShowWindow;

namespace PrintDocument
{
    /// <summary>
    /// Holds no state of its own. Every member reads configuration when it is called: server
    /// constants through HotelConnect and local settings through LocalConfigProperties. No call
    /// order is needed, and a changed setting takes effect on the next print.
    /// </summary>
    public class CommonPrint
    {
        /// <summary>
        /// 按单据编码打印（调用方以 PrintCode/PrintBills/PrintMark/Obj/isA4 具名传参）
        /// </summary>
        public static void Print(string PrintCode, List<string> PrintBills, bool PrintMark, object Obj, string isA4)
        {
            // Forwards with type 0, so the YDD path that passes type 1 to IsPrintSetting is never
            // reached through this overload. A call with exactly five positional arguments binds
            // here rather than to the six-parameter overload, because C# prefers the candidate
            // that needs no default arguments filled in. Named calls using PrintCode, PrintBills,
            // PrintMark, Obj and isA4 can only bind here.
            Print(PrintCode, PrintBills, PrintMark, Obj, isA4, 0);
        }

        /// <summary>
        /// Dispatches on the bill type code with an exact, case-sensitive match; a code without a
        /// case does nothing and raises no error. pringModel must be of the type the chosen method
        /// casts to, because each method writes to it before printing. A model of another type
        /// becomes null through as, and the first member access throws NullReferenceException.
        /// printOptions defaults to "0", which matches neither override ("1" or "2") in
        /// IsPrintSetting, so the server switch decides. Each call builds a new renderer instance.
        /// </summary>
        public static void Print(string DJ_Type, List<string> relatedNoList, bool isSecondPrint, object pringModel = null, string printOptions = "0", int type = 0)
        {
            // Several codes share a renderer class and differ only in template name, prompt and
            // history type. MXZD and TEAMMXZD use DetailBillRenderer, HZZD and ZHZD use
            // SummarizingRenderer, and TEAMHZZD and TEAMZHZD use TeamSummarizingRenderer. DWYSKD
            // and ZJYSKD use PrePaymentRenderer, DWJZD and ZJJZD use SettlementRenderer, and CKD
            // and RKD use GoodsInRenderer.
            switch (DJ_Type)
            {
                case "HFD":
                    PrintHFD(new RoomChangeRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "HYCZD":
                    PrintHYCZD(new VipRechargeRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "HYDJD":
                    PrintHYDJD(new VipRegistrationRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "JFDHLPD":
                    PrintJFDHLPD(new PointsRedeemRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "MXZD":
                    PrintMXZD(new DetailBillRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "TEAMMXZD":
                    PrintTeamMXZD(new DetailBillRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "RZD":
                    PrintRZD(new CheckInRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "TEAMRZD":
                    PrintTeamRZD(new TeamCheckInRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "YDJD":
                    PrintYDJD(new RightCircumstancesRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "YJD":
                    PrintYJD(new DepositRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "TEAMHZZD":
                    PrintTeamHZZD(new TeamSummarizingRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;

                case "HZZD":
                    PrintHZZD(new SummarizingRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "DWYSKD":
                    PrintDWYSKD(new PrePaymentRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "ZJYSKD":
                    PrintZJYSKD(new PrePaymentRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "DWJZD":
                    PrintDWJZD(new SettlementRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "ZJJZD":
                    PrintZJJZD(new SettlementRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "YDD":
                    // Only YDD receives type. With type 1, PrintYDD reads its switch through
                    // SearchHSysConstantNew with _isLink set to 1 instead of the ordinary lookup.
                    PrintYDD(new DestineRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions,type);
                    break;
                case "ZHZD":
                    PrintZHZD(new SummarizingRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "TEAMZHZD":
                    PrintTeamZHZD(new TeamSummarizingRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "LFRZD":
                    PrintLFRZD(new AlCheckInRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "CKD":
                    // CKD reuses GoodsInRenderer. What separates it from RKD is the template name
                    // GoodsOutDoc, the CKD history type, and the fact that PrintCKD always
                    // prompts.
                    PrintCKD(new GoodsInRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
                case "RKD":
                    PrintRKD(new GoodsInRenderer(), relatedNoList, pringModel, isSecondPrint, printOptions);
                    break;
            }
        }

        /// <summary>
        /// Supplies a model when the caller passed none by looking one up from the history type and
        /// related numbers through GetPrintModel; a supplied model is passed through unchanged.
        /// Dj_Type here is the constDJ chosen by the per-type method, which is also the type
        /// recorded in print history.
        /// </summary>
        private static void PrintDoc(string Dj_Type, string printDocStr, object pringModel, IDocumentRenderer renderer, List<string> relatedNoList, string invoiceNo)
        {
            if (pringModel == null)
            {
                // The looked-up model goes straight to RealPrint. The per-type adjustments, such
                // as masking and PrintFormat, were applied to the caller's model before this
                // point, not to a model fetched here.
                RealPrint(printDocStr, GetPrintModel(Dj_Type, relatedNoList), renderer, Dj_Type, relatedNoList, invoiceNo);
            }
            else
            {
                RealPrint(printDocStr, pringModel, renderer, Dj_Type, relatedNoList, invoiceNo);

            }
        }


        /// <summary>
        /// Renders the document, then acts on the PRINTYL server constant. A value of "1" opens a
        /// modal preview, "0" prints to the locally configured printer, and any other value does
        /// neither. History is saved afterwards in all three cases, but not when the configured
        /// printer cannot be found, because that path returns early. The rendered FlowDocument is
        /// used only on the "0" path; the preview window is given the template path, model and
        /// renderer instead.
        /// </summary>
        private static void RealPrint(string printDocStr, object pringModel, IDocumentRenderer renderer, string Dj_Type, List<string> relatedNoList, string invoiceNo)
        {
            // 预览 
            FlowDocument fileOrdoc = PrintPreviewWindow.LoadDocumentAndRender(printDocStr, pringModel, renderer);
            // The constant row must exist: an empty search result makes FirstOrDefault return
            // null, and reading _first_value then throws NullReferenceException. Every constant
            // lookup in this class follows the same pattern.
            string previewFlag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.PRINTYL
            }).FirstOrDefault()._first_value;
            if (previewFlag == "1")
            {
                //打印预览
                PrintPreviewWindow win = new PrintPreviewWindow(printDocStr, pringModel, renderer);
                // ShowDialog blocks until the preview closes, so history is written only after the
                // window is dismissed.
                win.ShowDialog();

            }
            else if (previewFlag == "0")
            {
                // The dialog is never shown; it only carries the selected queue and print ticket
                // to PrintDocument.
                PrintDialog pdlg = new PrintDialog();
                string printer = LocalConfigProperties.GetLocalSettingListPrinter();
                string printerStr = printer;
                PrintQueueCollection printQueues = new PrintQueueCollection();
                // A configured name containing two backslashes is treated as a network printer and
                // split at the last backslash into server and queue name. For \\PS\Q1, LastIndexOf
                // finds index 4, so the server is \\PS and the queue name is Substring(5, 7 - 4 -
                // 1) = "Q1". Without a double backslash, the whole name is looked up among local
                // queues.
                if (printer.Contains(@"\\"))
                {
                    int index = printer.LastIndexOf(@"\");
                    string printerserver = printer.Substring(0, index);
                    printerStr = printer.Substring(index + 1, printer.Length - index - 1);
                    try
                    {
                        // Creating the PrintServer or listing its queues throws when the server
                        // cannot be reached. The catch rethrows a plain Exception carrying only
                        // the message, so the print is abandoned and no history is saved.
                        PrintServer printServer = new PrintServer(printerserver);
                        printQueues = printServer.GetPrintQueues();
                    }
                    catch (Exception e)
                    {
                        throw new Exception(e.Message);

                    }

                }
                else
                {
                    // A LocalPrintServer is created for each print, and its queue list is read
                    // once, only for the name lookup below.
                    LocalPrintServer printServer = new LocalPrintServer();
                    printQueues = printServer.GetPrintQueues();
                }


                // Compares queue names exactly and case-sensitively against the part after the
                // last backslash, or against the whole setting for local printers. The first match
                // wins. The error message below shows the full configured setting, including the
                // server part for a network printer.
                PrintQueue queue = printQueues.FirstOrDefault(p => p.Name == printerStr);

                // A missing queue is reported through CustomShowMessage.ShowMessage with a null
                // sender. The method then returns before SavePrintInfoToDB, so no history row is
                // written for this attempt.
                if (queue == null)
                {
                    CustomShowMessage.ShowMessageEventHandler eventHandler = CustomShowMessage.ShowMessage;
                    eventHandler(null, new EventHandlerArgs() { Message = "没有找到" + printer + "打印机!请重新设置打印机！" });
                    return;
                }

                pdlg.PrintQueue = queue;
                // The copy count comes from the local settings string. Convert.ToInt32 turns null
                // into 0 and throws FormatException on non-numeric text, which stops the print
                // before it is queued and before history is saved.
                pdlg.PrintTicket.CopyCount = Convert.ToInt32(LocalConfigProperties.GetLocalSettingListCopies());
                // Queues the print on the calling thread's dispatcher at ApplicationIdle, so
                // PrintDocument runs only once that dispatcher is idle, after the current call
                // chain has returned to the message loop. SavePrintInfoToDB therefore runs before
                // the job reaches the spooler. An exception thrown by PrintDocument surfaces on
                // the dispatcher rather than to the caller. The dialog and paginator are passed as
                // arguments so the delegate uses exactly the objects prepared here.
                Dispatcher.CurrentDispatcher.BeginInvoke(
                  DispatcherPriority.ApplicationIdle,
                  (Action<PrintDialog, DocumentPaginator>)((_pdlg, _paginator) =>
                  {
                      // The job name is the history type followed by the current time, formatted
                      // by DateTime.ToString for the current culture and read when the delegate
                      // runs.
                      _pdlg.PrintDocument(_paginator, Dj_Type + System.DateTime.Now.ToString());
                  }), pdlg, ((IDocumentPaginatorSource)fileOrdoc).DocumentPaginator);
            }

            //保存打印信息
            SavePrintInfoToDB(Dj_Type, relatedNoList, invoiceNo);
        }

        /// <summary>
        /// 保存打印历史信息
        /// </summary>
        /// <param name="Dj_Type"></param>
        /// <param name="relatedNoList"></param>
        private static void SavePrintInfoToDB(string Dj_Type, List<string> relatedNoList, string invoiceNo)
        {
            // Sends one THPrintHistory together with the list of related entries in a single
            // SaveBillPrintInfo call. An empty relatedNoList still saves the history record, with
            // no related rows. Duplicate numbers are passed on as duplicates. Any failure,
            // including a null relatedNoList reaching the foreach, is rethrown as a plain
            // Exception with the original message.
            try
            {

                List<THBillRelated> bills = new List<THBillRelated>();
                foreach (string item in relatedNoList)
                {
                    // Each entry pairs the one invoiceNo with a single related number. For related
                    // numbers "A" and "B" with invoiceNo "X", two entries are sent: (X, A) and (X,
                    // B).
                    bills.Add(new THBillRelated
                    {
                        _billno = invoiceNo,
                        _relatedcode = item
                    });
                }

                //保存打印历史
                HotelConnect.SaveBillPrintInfo(new THPrintHistory()
                {
                    _billtype = Dj_Type,
                    _billno = invoiceNo,
                }, bills);
            }
            #region 错误处理
            catch (Exception ex)
            {
                // Because this runs last in RealPrint, a failure here reaches the caller after the
                // document was already queued or previewed.
                throw new Exception(ex.Message);

            }
            #endregion
        }

        //根据打印单据类型获取打印参数
        private static object GetPrintModel(string Dj_Type, List<string> relatedNoList)
        {
            // Resolves a model by history type for PrintDoc when the caller supplied none. Types
            // without a case here leave model null: TEAMHZZD, HZZD, ZHZD, TEAMZHZD, LFRZD, CKD and
            // RKD.
            object model = null;
            switch (Dj_Type)
            {
                case "HFD":
                    model = GetHFDPrintModel(relatedNoList);
                    break;
                case "HYCZD":
                    model = GetHYCZDPrintModel(relatedNoList);
                    break;
                case "HYDJD":
                    model = GetHYDJDPrintModel(relatedNoList);
                    break;
                case "JFDHLPD":
                    model = GetJFDHLPDPrintModel(relatedNoList);
                    break;
                case "MXZD":
                    model = GetMXZDPrintModel(relatedNoList);
                    break;
                case "TEAMMXZD":
                    model = GetTeamMXZDPrintModel(relatedNoList);
                    break;
                case "RZD":
                    model = GetRZDPrintModel(relatedNoList);
                    break;
                case "TEAMRZD":
                    model = GetTeamRZDPrintModel(relatedNoList);
                    break;
                case "YDD":
                    // YDD is looked up by GetDestinePrintModel, the one helper whose name does not
                    // carry the type code.
                    model = GetDestinePrintModel(relatedNoList);
                    break;
                case "YDJD":
                    model = GetYDJDPrintModel(relatedNoList);
                    break;
                case "YJD":
                    model = GetYJDPrintModel(relatedNoList);
                    break;
                case "DWYSKD":
                    model = GetDWYSKPrintModel(relatedNoList);
                    break;
                case "ZJYSKD":
                    model = GetZJYSKPrintModel(relatedNoList);
                    break;
                case "DWJZD":
                    model = GetDWJZDPrintModel(relatedNoList);
                    break;
                case "ZJJZD":
                    model = GetZJJZDPrintModel(relatedNoList);
                    break;
            }
            return model;
        }
        #region 根据单据类型和relatedNoList获取相关打印参数
        /// <summary>
        /// 会员登记 /会员单款
        /// </summary>
        /// <returns></returns>
        private static object GetHYDJDPrintModel(List<string> relatedNoList)
        {
            return null;
        }

        /// <summary>
        /// 预交单
        /// </summary>
        /// <returns></returns>
        private static object GetYJDPrintModel(List<string> relatedNoList)
        {
            return null;
        }

        /// <summary>
        /// 代付
        /// </summary>
        /// <returns></returns>
        private static object GetDWYSKPrintModel(List<string> relatedNoList)
        {
            return null;
        }

        /// <summary>
        /// 账号代付
        /// </summary>
        /// <returns></returns>
        private static object GetZJYSKPrintModel(List<string> relatedNoList)
        {
            return null;
        }

        /// <summary>
        /// 结账
        /// </summary>
        /// <returns></returns>
        private static object GetDWJZDPrintModel(List<string> relatedNoList)
        {
            return null;
        }

        /// <summary>
        /// 账号结账
        /// </summary>
        /// <returns></returns>
        private static object GetZJJZDPrintModel(List<string> relatedNoList)
        {
            return null;
        }

        /// <summary>
        /// 预定金单
        /// </summary>
        /// <returns></returns>
        private static object GetYDJDPrintModel(List<string> relatedNoList)
        {
            return null;
        }

        /// <summary>
        /// 入住单
        /// </summary>
        /// <returns></returns>
        private static object GetRZDPrintModel(List<string> relatedNoList)
        {
            return null;
        }
        /// <summary>
        /// 团队入住单
        /// </summary>
        /// <returns></returns>
        private static object GetTeamRZDPrintModel(List<string> relatedNoList)
        {
            return null;
        }



        /// <summary>
        /// 预定单
        /// </summary>
        /// <returns></returns>
        private static object GetDestinePrintModel(List<string> relatedNoList)
        {
            return null;
        }

        /// <summary>
        /// 明细账单
        /// </summary>
        /// <returns></returns>
        private static object GetMXZDPrintModel(List<string> relatedNoList)
        {
            return null;
        }
        /// <summary>
        /// 团队明细账单
        /// </summary>
        /// <returns></returns>
        private static object GetTeamMXZDPrintModel(List<string> relatedNoList)
        {
            return null;
        }

        /// <summary>
        /// 积分兑换礼品单
        /// </summary>
        /// <returns></returns>
        private static object GetJFDHLPDPrintModel(List<string> relatedNoList)
        {
            return null;
        }

        /// <summary>
        /// 会员充值单
        /// </summary>
        /// <returns></returns>
        private static object GetHYCZDPrintModel(List<string> relatedNoList)
        {
            return null;
        }

        /// <summary>
        /// 换房单
        /// </summary>
        /// <returns></returns>
        private static object GetHFDPrintModel(List<string> relatedNoList)
        {
            return null;
        }
        #endregion

        #region 各单据具体打印+单据打印参数设置
        /// <summary>
        /// 预交单
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">预交单关联编码集合</param>
        /// <param name="pringModel">预交单打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintYJD(PrintDocument.DocumentRenderer.DepositRenderer renderer, List<string> relatedNoList, object pringModel, bool isSecondPrint, string printOptions)
        {

            //打印接口参数
            DepositPrintModel model = pringModel as DepositPrintModel;
            // When the YJDXSFJ constant is "1", Price is replaced by a single asterisk before
            // rendering. The model is changed in place: as returns the same reference, so the
            // caller's object keeps the masked value after printing.
            string sendMoney = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.YJDXSFJ
            }).FirstOrDefault()._first_value;
            // The value is compared as text, so something like " 1" or "true" does not turn
            // masking on.
            if (sendMoney == "1")
            {
                model.Price = "*";
            }

            string printPersonalInfo = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.YJDXSXSDZ   //打印预交单将身份证号和地址替换成星号（0.否（默认），1.是）
            }).FirstOrDefault()._first_value;
            // IdNo and Address are each replaced by one asterisk, not masked character by
            // character, so the printed field shows a single star whatever the original length.
            if (printPersonalInfo == "1")
            {
                model.IdNo = "*";
                model.Address = "*";
            }
            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            // SoftOpening is read the same way in every per-type method, and when it is "1" the
            // custom A4 image fields are set to null before rendering. Most methods here clear
            // only SoftOpeningSourceA4. The YDJD, CKD, JFDHLPD, HYDJD, HYCZD, DWYSKD, ZJYSKD,
            // DWJZD, ZJJZD and HFD methods also clear LogoSourceA4.
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                model.SoftOpeningSourceA4 = null;
            }

            //特殊打印情况下单据名称（修改为指定名称）
            #region 特殊打印情况下单据名称（修改为指定名称）
            if (isSecondPrint)
            {
                // A second print always goes through PrintSetting, which prompts with YJDTIP and
                // ignores both the PRINTYJ switch and printOptions. A first print lets
                // IsPrintSetting decide from PRINTYJ and printOptions. Both paths record history
                // as "YJD" and use the DepositDoc template.
                PrintSetting(model, renderer, relatedNoList, Constants.YJDTIP, "YJD", "DepositDoc", isSecondPrint, model.InvoiceNo);
            }
            else
            {
                // printOptions reaches only this branch; on a second print it has no effect.
                IsPrintSetting(model, renderer, relatedNoList, Constants.PRINTYJ, Constants.YJDTIP, "YJD", $"DepositDoc", isSecondPrint, model.InvoiceNo, printOptions);
            }
            #endregion
        }
        /// <summary>
        /// 预定金单
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">预定金单关联编码集合</param>
        /// <param name="pringModel">预定金单打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintYDJD(PrintDocument.DocumentRenderer.RightCircumstancesRenderer renderer, List<string> relatedNoList, object pringModel, bool isSecondPrint, string printOptions)
        {

            //打印接口参数
            RightCircumstancesPrintModel printModel = pringModel as RightCircumstancesPrintModel;

            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                printModel.SoftOpeningSourceA4 = null;
                printModel.LogoSourceA4 = null;
            }

            // YDJD has no first-print switch. PrintSetting is used whether or not isSecondPrint is
            // set, so the YDJDTIP prompt always appears and printOptions has no effect.
            PrintSetting(printModel, renderer, relatedNoList, Constants.YDJDTIP, "YDJD", $"RightCircumstancesDoc", isSecondPrint, printModel.InvoiceNo);
        }
        /// <summary>
        /// 入住单
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">入住单关联编码集合</param>
        /// <param name="pringModel">入住单打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintRZD(PrintDocument.DocumentRenderer.CheckInRenderer renderer, List<string> relatedNoList, object pringModel, bool isSecondPrint, string printOptions)
        {
            //打印接口参数
            CheckInPrintModel printModel = pringModel as CheckInPrintModel;
            // This is the same local setting that SetPrintFormatAndTemplate reads later to choose
            // a customized template folder.
            string customizedListType = LocalConfigProperties.GetLocalSettingCustomizedListType();

            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                if (!string.IsNullOrWhiteSpace(customizedListType) && "PrintQY".Equals(customizedListType))
                {
                    printModel.SoftOpeningSourceA4 = null;
                }
                else
                {
                    printModel.SoftOpeningSourceA4 = null;
                }
            }

            #region 特殊打印情况下单据名称（修改为指定名称）
            // Uses the same split as the deposit bill: second prints prompt with RZDTIP, and first
            // prints follow the PRINTRZ switch and printOptions. SetPrintFormatAndTemplate turns
            // the name CheckInDoc into a path. For paper type "76" with no customized template,
            // that is /PrintDocument;component/Document/76/CheckInDoc.xaml.
            if (isSecondPrint)
            {
                PrintSetting(printModel, renderer, relatedNoList, Constants.RZDTIP, "RZD", $"CheckInDoc", isSecondPrint, printModel.InvoiceNo);
            }
            else
            {
                IsPrintSetting(printModel, renderer, relatedNoList, Constants.PRINTRZ, Constants.RZDTIP, "RZD", $"CheckInDoc", isSecondPrint, printModel.InvoiceNo, printOptions);
            }
            #endregion
        }
        /// <summary>
        /// 团队入住单
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">入住单关联编码集合</param>
        /// <param name="pringModel">入住单打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintTeamRZD(PrintDocument.DocumentRenderer.TeamCheckInRenderer renderer, List<string> relatedNoList, object pringModel, bool isSecondPrint, string printOptions)
        {

            //打印接口参数
            CheckInPrintModel printModel = pringModel as CheckInPrintModel;

            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            // Team check-ins clear only SoftOpeningSourceA4; the model's logo field is left as
            // supplied.
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                printModel.SoftOpeningSourceA4 = null;
            }

            #region 特殊打印情况下单据名称（修改为指定名称）
            if (isSecondPrint)
            {
                PrintSetting(printModel, renderer, relatedNoList, Constants.RZDTIP, "RZD", $"CheckInDoc", isSecondPrint, printModel.InvoiceNo);
            }
            else
            {
                // First prints of team check-ins read the same PRINTRZ switch as single check-ins,
                // so one setting turns both on, off or to prompting.
                IsPrintSetting(printModel, renderer, relatedNoList, Constants.PRINTRZ, Constants.RZDTIP, "TEAMMXZD", $"TeamCheckInDoc", isSecondPrint, printModel.InvoiceNo, printOptions);
            }
            #endregion
        }

        /// <summary>
        /// 入住单（AlRoomCheckIn模板）
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">入住单关联编码集合</param>
        /// <param name="pringModel">入住单打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintLFRZD(PrintDocument.DocumentRenderer.AlCheckInRenderer renderer, List<string> relatedNoList, object pringModel, bool isSecondPrint, string printOptions)
        {
            //打印接口参数
            CheckInPrintModel printModel = pringModel as CheckInPrintModel;
            string customizedListType = LocalConfigProperties.GetLocalSettingCustomizedListType();

            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                if (!string.IsNullOrWhiteSpace(customizedListType) && "PrintQY".Equals(customizedListType))
                {
                    printModel.SoftOpeningSourceA4 = null;
                }
                else
                {
                    printModel.SoftOpeningSourceA4 = null;
                }
            }

            #region 特殊打印情况下单据名称（修改为指定名称）
            // This check-in variant prompts with LFRZDTIP and uses the AlRoomCheckInDoc template.
            // It records history as "RZD" and shares the PRINTRZ switch, so neither history nor
            // the on/off setting tells it apart from RZD.
            if (isSecondPrint)
            {
                PrintSetting(printModel, renderer, relatedNoList, Constants.LFRZDTIP, "RZD", $"AlRoomCheckInDoc", isSecondPrint, printModel.InvoiceNo);
            }
            else
            {
                IsPrintSetting(printModel, renderer, relatedNoList, Constants.PRINTRZ, Constants.LFRZDTIP, "RZD", $"AlRoomCheckInDoc", isSecondPrint, printModel.InvoiceNo, printOptions);
            }
            #endregion
        }

        /// <summary>
        /// 预定单
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">预定单关联编码集合</param>
        /// <param name="pringModel">预定单单打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintYDD(PrintDocument.DocumentRenderer.DestineRenderer renderer, List<string> relatedNoList, object pringModel, bool isSecondPrint, string printOptions, int type = 0)
        {

            //打印接口参数
            DestinePrintModel printModel = pringModel as DestinePrintModel;

            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                printModel.SoftOpeningSourceA4 = null;
            }
            // Type 1 takes its own route before the second-print check. IsPrintSetting is called
            // with type 1, so PRINYDD is read through SearchHSysConstantNew with _isLink set to 1,
            // and this happens even when isSecondPrint is true. The return keeps the ordinary
            // branches below from printing a second time.
            if (type == 1)
            {
                // The bill still records history as "YDD" and uses the DestineDoc template; only
                // the source of the switch value differs from the first-print branch below.
                IsPrintSetting(printModel, renderer, relatedNoList, Constants.PRINYDD, Constants.YDDTIP, "YDD", $"DestineDoc", isSecondPrint, printModel.InvoiceNo, printOptions, type);
                return;
            }
            #region 特殊打印情况下单据名称（修改为指定名称）
            if (isSecondPrint)
            {
                PrintSetting(printModel, renderer, relatedNoList, Constants.YDDTIP, "YDD", $"DestineDoc", isSecondPrint, printModel.InvoiceNo);
            }
            else
            {
                // An ordinary first print reads PRINYDD through SearchHSysConstant, the same code
                // the type-1 path reads through the linked lookup.
                IsPrintSetting(printModel, renderer, relatedNoList, Constants.PRINYDD, Constants.YDDTIP, "YDD", $"DestineDoc", isSecondPrint, printModel.InvoiceNo, printOptions);
            }
            #endregion
        }


        /// <summary>
        /// 出库单
        /// </summary>
        private static void PrintCKD(PrintDocument.DocumentRenderer.GoodsInRenderer renderer, List<string> relatedNoList, object pringModel, bool isSecondPrint, string printOptions)
        {
            //打印接口参数
            GoodsInPrintModel printModel = pringModel as GoodsInPrintModel;

            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                printModel.SoftOpeningSourceA4 = null;
                printModel.LogoSourceA4 = null;
            }

            //特殊打印情况下单据名称（修改为指定名称）
            #region 特殊打印情况下单据名称（修改为指定名称）

            PrintSetting(printModel, renderer, relatedNoList, Constants.HPCKTIP, "CKD", $"GoodsOutDoc", isSecondPrint, printModel.InvoiceNo);

            #endregion
        }

        /// <summary>
        /// 入库单
        /// </summary>
        public static void PrintRKD(PrintDocument.DocumentRenderer.GoodsInRenderer renderer, List<string> relatedNoList, object pringModel, bool isSecondPrint, string printOptions)
        {
            //打印接口参数
            GoodsInPrintModel printModel = pringModel as GoodsInPrintModel;

            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                printModel.SoftOpeningSourceA4 = null;
            }

            //特殊打印情况下单据名称（修改为指定名称）
            #region 特殊打印情况下单据名称（修改为指定名称）
            if (isSecondPrint)
            {
                // PrintRKD is public, so it can be called directly with a renderer and model,
                // bypassing Print. Second prints prompt with RKDTIP.
                PrintSetting(printModel, renderer, relatedNoList, Constants.RKDTIP, "RKD", $"GoodsInDoc", isSecondPrint, printModel.InvoiceNo);
            }
            else
            {
                // Unlike CKD, first RKD prints obey the PRINRKD switch and printOptions. Both
                // bills share GoodsInPrintModel and GoodsInRenderer.
                IsPrintSetting(printModel, renderer, relatedNoList, Constants.PRINRKD, Constants.RKDTIP, "RKD", $"GoodsInDoc", isSecondPrint, printModel.InvoiceNo, printOptions);
            }
            #endregion
        }

        /// <summary>
        /// 明细账单
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">明细账单关联编码集合</param>
        /// <param name="pringModel">明细账单单打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintMXZD(PrintDocument.DocumentRenderer.DetailBillRenderer renderer, List<string> relatedNoList, object pringModel, bool isSecondPrint, string printOptions)
        {
            //打印接口参数
            DetailBillPrintModel printModel = pringModel as DetailBillPrintModel;
            string customizedListType = LocalConfigProperties.GetLocalSettingCustomizedListType();//预存的定制化小票类型

            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                if (!string.IsNullOrWhiteSpace(customizedListType) && "PrintQY".Equals(customizedListType))
                {
                    printModel.SoftOpeningSourceA4 = null;
                }
                else
                {
                    printModel.SoftOpeningSourceA4 = null;
                }
            }

            // Copies the local paper type onto every bill line, translated to the names
            // SetPrintFormatAndTemplate uses as folders. "A4 1/2" becomes "HalfA4", "A4 1/3"
            // becomes "One_ThirdA4", and "76", "76_L" and "76_R" pass through unchanged. Any other
            // value, including null, matches no case and leaves PrintFormat as the model had it.
            // An empty BillInfoList changes nothing.
            string detailType = LocalConfigProperties.GetLocalSettingListType();   //明细账单打印格式
                                                                                   //明细账单打印格式: 76/76_R/A4 1/2(A5)/A4 1/3
            switch (detailType)
            {
                case "76":
                    // ForEach needs a non-null BillInfoList; when a case matches, a model without
                    // one throws NullReferenceException.
                    printModel.BillInfoList.ForEach(b =>
                    {
                        b.PrintFormat = "76";
                    });
                    break;
                case "76_L":
                    printModel.BillInfoList.ForEach(b =>
                    {
                        b.PrintFormat = "76_L";
                    });
                    break;
                case "76_R":
                    printModel.BillInfoList.ForEach(b =>
                    {
                        b.PrintFormat = "76_R";
                    });
                    break;
                // Writes "HalfA4", the same name SetPrintFormatAndTemplate uses as the folder for
                // this paper type.
                case "A4 1/2":
                    printModel.BillInfoList.ForEach(b =>
                    {
                        b.PrintFormat = "HalfA4";
                    });
                    break;
                case "A4 1/3":
                    printModel.BillInfoList.ForEach(b =>
                    {
                        b.PrintFormat = "One_ThirdA4";
                    });
                    break;
            }

            #region 特殊打印情况下单据名称（修改为指定名称）
            // Second prints prompt with MXZDTIP, and first prints follow the PRINTZD switch. Both
            // record history as "MXZD" and use the DetailBillDoc template.
            if (isSecondPrint)
            {
                PrintSetting(printModel, renderer, relatedNoList, Constants.MXZDTIP, "MXZD", $"DetailBillDoc", isSecondPrint, printModel.InvoiceNo);
            }
            else
            {
                IsPrintSetting(printModel, renderer, relatedNoList, Constants.PRINTZD, Constants.MXZDTIP, "MXZD", $"DetailBillDoc", isSecondPrint, printModel.InvoiceNo, printOptions);
            }
            #endregion
        }
        /// <summary>
        /// 团队明细账单
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">明细账单关联编码集合</param>
        /// <param name="pringModel">明细账单单打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintTeamMXZD(PrintDocument.DocumentRenderer.DetailBillRenderer renderer, List<string> relatedNoList, object pringModel, bool isSecondPrint, string printOptions)
        {
            //打印接口参数
            DetailBillPrintModel printModel = pringModel as DetailBillPrintModel;

            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                printModel.SoftOpeningSourceA4 = null;
            }

            // Uses the same paper-type mapping as the single detail bill, applied to BillInfoList.
            // For example, a local setting of "A4 1/3" writes "One_ThirdA4" into every line.
            // Without a customized template, it also loads
            // Document/One_ThirdA4/TeamDetailBillDoc.xaml.
            string detailType = LocalConfigProperties.GetLocalSettingListType();   //明细账单打印格式
                                                                                   //明细账单打印格式: 76/76_R/A4 1/2(A5)/A4 1/3
            switch (detailType)
            {
                case "76":
                    printModel.BillInfoList.ForEach(b =>
                    {
                        b.PrintFormat = "76";
                    });
                    break;
                case "76_L":
                    printModel.BillInfoList.ForEach(b =>
                    {
                        b.PrintFormat = "76_L";
                    });
                    break;
                case "76_R":
                    printModel.BillInfoList.ForEach(b =>
                    {
                        b.PrintFormat = "76_R";
                    });
                    break;
                case "A4 1/2":
                    printModel.BillInfoList.ForEach(b =>
                    {
                        b.PrintFormat = "HalfA4";
                    });
                    break;
                case "A4 1/3":
                    printModel.BillInfoList.ForEach(b =>
                    {
                        b.PrintFormat = "One_ThirdA4";
                    });
                    break;
            }

            #region 特殊打印情况下单据名称（修改为指定名称）
            // Team detail bills share the PRINTZD switch and the MXZDTIP prompt with single detail
            // bills, but record history as "TEAMMXZD" and use TeamDetailBillDoc.
            if (isSecondPrint)
            {
                PrintSetting(printModel, renderer, relatedNoList, Constants.MXZDTIP, "TEAMMXZD", $"TeamDetailBillDoc", isSecondPrint, printModel.InvoiceNo);
            }
            else
            {

                IsPrintSetting(printModel, renderer, relatedNoList, Constants.PRINTZD, Constants.MXZDTIP, "TEAMMXZD", $"TeamDetailBillDoc", isSecondPrint, printModel.InvoiceNo, printOptions);
            }
            #endregion
        }
        /// <summary>
        /// 团队汇总账单
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">汇总账单关联编码集合</param>
        /// <param name="printModel">汇总账单单打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintTeamHZZD(PrintDocument.DocumentRenderer.TeamSummarizingRenderer renderer, List<string> relatedNoList, object printModel, bool isSecondPrint, string printOptions)
        {
            //打印接口参数
            TeamSummarizingPrintModel model = printModel as TeamSummarizingPrintModel;

            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                model.SoftOpeningSourceA4 = null;  //提前设置空业余进行传参
            }

            // The same mapping writes PrintFormat on ConsumeList entries instead of BillInfoList;
            // an unmatched setting leaves them untouched.
            string detailType = LocalConfigProperties.GetLocalSettingListType();   //明细账单打印格式
            //明细账单打印格式: 76/76_R/A4 1/2(A5)/A4 1/3
            switch (detailType)
            {
                case "76":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "76";
                    });
                    break;
                case "76_L":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "76_L";
                    });
                    break;
                case "76_R":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "76_R";
                    });
                    break;
                case "A4 1/2":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "HalfA4";
                    });
                    break;
                case "A4 1/3":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "One_ThirdA4";
                    });
                    break;
            }

            #region 特殊打印情况下单据名称（修改为指定名称）
            // Summary bills have no first-print switch: PrintSetting always shows the HZZDTIP
            // prompt, and neither isSecondPrint nor printOptions changes the outcome.
            PrintSetting(model, renderer, relatedNoList, Constants.HZZDTIP, "TEAMHZZD", $"TeamSummarizingDoc", isSecondPrint, model.InvoiceNo);
            #endregion
        }

        /// <summary>
        /// 团队汇总账单
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">汇总账单关联编码集合</param>
        /// <param name="printModel">汇总账单单打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintTeamZHZD(PrintDocument.DocumentRenderer.TeamSummarizingRenderer renderer, List<string> relatedNoList, object printModel, bool isSecondPrint, string printOptions)
        {
            //打印接口参数
            TeamSummarizingPrintModel model = printModel as TeamSummarizingPrintModel;

            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                model.SoftOpeningSourceA4 = null;
            }

            string detailType = LocalConfigProperties.GetLocalSettingListType();   //明细账单打印格式
            //明细账单打印格式: 76/76_R/A4 1/2(A5)/A4 1/3
            switch (detailType)
            {
                case "76":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "76";
                    });
                    break;
                case "76_L":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "76_L";
                    });
                    break;
                case "76_R":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "76_R";
                    });
                    break;
                case "A4 1/2":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "HalfA4";
                    });
                    break;
                case "A4 1/3":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "One_ThirdA4";
                    });
                    break;
            }

            #region 特殊打印情况下单据名称（修改为指定名称）
            // Shares TeamSummarizingRenderer and the model type with TEAMHZZD and, like it, always
            // prompts. Only the ZHZDTIP prompt, the "TEAMZHZD" history type and the
            // TeamSummaryByBusinessDoc template differ.
            PrintSetting(model, renderer, relatedNoList, Constants.ZHZDTIP, "TEAMZHZD", $"TeamSummaryByBusinessDoc", isSecondPrint, model.InvoiceNo);
            #endregion
        }

        /// <summary>
        /// 汇总账单
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">汇总账单关联编码集合</param>
        /// <param name="printModel">汇总账单单打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintHZZD(PrintDocument.DocumentRenderer.SummarizingRenderer renderer, List<string> relatedNoList, object printModel, bool isSecondPrint, string printOptions)
        {
            //打印接口参数
            TeamSummarizingPrintModel model = printModel as TeamSummarizingPrintModel;

            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            // The model is cast to TeamSummarizingPrintModel, as in the team methods, so callers
            // must pass that type for this bill too. Any other type becomes null through as, and
            // this access then throws.
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                model.SoftOpeningSourceA4 = null;  //提前设置空业余进行传参
            }

            string detailType = LocalConfigProperties.GetLocalSettingListType();   //明细账单打印格式
            //明细账单打印格式: 76/76_R/A4 1/2(A5)/A4 1/3
            switch (detailType)
            {
                case "76":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "76";
                    });
                    break;
                case "76_L":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "76_L";
                    });
                    break;
                case "76_R":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "76_R";
                    });
                    break;
                case "A4 1/2":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "HalfA4";
                    });
                    break;
                case "A4 1/3":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "One_ThirdA4";
                    });
                    break;
            }

            #region 特殊打印情况下单据名称（修改为指定名称）
            // Differs from TEAMHZZD only in renderer (SummarizingRenderer), history type and
            // template (SummarizingDoc); it shares the HZZDTIP prompt.
            PrintSetting(model, renderer, relatedNoList, Constants.HZZDTIP, "HZZD", $"SummarizingDoc", isSecondPrint, model.InvoiceNo);
            #endregion
        }

        /// <summary>
        /// 汇总账单
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">汇总账单关联编码集合</param>
        /// <param name="printModel">汇总账单单打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintZHZD(PrintDocument.DocumentRenderer.SummarizingRenderer renderer, List<string> relatedNoList, object printModel, bool isSecondPrint, string printOptions)
        {
            //打印接口参数
            TeamSummarizingPrintModel model = printModel as TeamSummarizingPrintModel;

            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                model.SoftOpeningSourceA4 = null;  //提前设置空业余进行传参
            }

            string detailType = LocalConfigProperties.GetLocalSettingListType();   //明细账单打印格式
            //明细账单打印格式: 76/76_R/A4 1/2(A5)/A4 1/3
            switch (detailType)
            {
                case "76":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "76";
                    });
                    break;
                case "76_L":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "76_L";
                    });
                    break;
                case "76_R":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "76_R";
                    });
                    break;
                case "A4 1/2":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "HalfA4";
                    });
                    break;
                case "A4 1/3":
                    model.ConsumeList.ForEach(b =>
                    {
                        b.PrintFormat = "One_ThirdA4";
                    });
                    break;
            }

            #region 特殊打印情况下单据名称（修改为指定名称）
            // Pairs with HZZD the way TEAMZHZD pairs with TEAMHZZD: same renderer and model type,
            // the ZHZDTIP prompt and the SummaryByBusinessDoc template.
            PrintSetting(model, renderer, relatedNoList, Constants.ZHZDTIP, "ZHZD", $"SummaryByBusinessDoc", isSecondPrint, model.InvoiceNo);
            #endregion
        }


        /// <summary>
        /// 积分兑换礼品单
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">积分兑换礼品单关联编码集合</param>
        /// <param name="pringModel">积分兑换礼品单打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintJFDHLPD(PrintDocument.DocumentRenderer.PointsRedeemRenderer renderer, List<string> relatedNoList, object pringModel, bool isSecondPrint, string printOptions)
        {

            //打印接口参数
            PointsRedeemPrintModel printModel = pringModel as PointsRedeemPrintModel;
            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                printModel.SoftOpeningSourceA4 = null;
                printModel.LogoSourceA4 = null;
            }

            #region 特殊打印情况下单据名称（修改为指定名称）
            // Like the member and payment bills that follow, this one always prompts through
            // PrintSetting with its own tip; isSecondPrint and printOptions do not change the
            // outcome.
            PrintSetting(printModel, renderer, relatedNoList, Constants.JFDHLPDTIP, "JFDHLPD", $"PointsRedeemDoc", isSecondPrint, printModel.InvoiceNo);
            #endregion
        }
        /// <summary>
        /// 会员登记单
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">会员登记单关联编码集合</param>
        /// <param name="pringModel">会员登记单打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintHYDJD(PrintDocument.DocumentRenderer.VipRegistrationRenderer renderer, List<string> relatedNoList, object pringModel, bool isSecondPrint, string printOptions)
        {

            //打印接口参数
            VipRegistrationPrintModel printModel = pringModel as VipRegistrationPrintModel;
            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                printModel.SoftOpeningSourceA4 = null;
                printModel.LogoSourceA4 = null;
            }

            #region 特殊打印情况下单据名称（修改为指定名称）
            // History is recorded as "HYDJD" and the template is VipRegistrationDoc, after the
            // HYDJDTIP prompt.
            PrintSetting(printModel, renderer, relatedNoList, Constants.HYDJDTIP, "HYDJD", $"VipRegistrationDoc", isSecondPrint, printModel.InvoiceNo);
            #endregion
        }
        /// <summary>
        /// 会员充值单
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">会员充值单关联编码集合</param>
        /// <param name="pringModel">会员充值打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintHYCZD(PrintDocument.DocumentRenderer.VipRechargeRenderer renderer, List<string> relatedNoList, object pringModel, bool isSecondPrint, string printOptions)
        {

            //打印接口参数
            VipRechargePrintModel printModel = pringModel as VipRechargePrintModel;
            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                printModel.SoftOpeningSourceA4 = null;
                printModel.LogoSourceA4 = null;
            }

            #region 特殊打印情况下单据名称（修改为指定名称）
            PrintSetting(printModel, renderer, relatedNoList, Constants.HYCZDTIP, "HYCZD", $"VipRechargeDoc", isSecondPrint, printModel.InvoiceNo);
            #endregion
        }

        /// <summary>
        /// 代付
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">打印单关联编码集合</param>
        /// <param name="pringModel">打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintDWYSKD(PrintDocument.DocumentRenderer.PrePaymentRenderer renderer, List<string> relatedNoList, object pringModel, bool isSecondPrint, string printOptions)
        {
            //打印接口参数
            PrePaymentPrintModel printModel = pringModel as PrePaymentPrintModel;
            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                printModel.SoftOpeningSourceA4 = null;
                printModel.LogoSourceA4 = null;
            }

            #region 特殊打印情况下单据名称（修改为指定名称）
            // DWYSKD and ZJYSKD share PrePaymentRenderer, the YSKDTIP prompt and the PrePaymentDoc
            // template; only the history type recorded by SavePrintInfoToDB tells them apart.
            PrintSetting(printModel, renderer, relatedNoList, Constants.YSKDTIP, "DWYSKD", $"PrePaymentDoc", isSecondPrint, printModel.InvoiceNo);
            #endregion
        }

        /// <summary>
        /// 账号代付
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">打印单关联编码集合</param>
        /// <param name="pringModel">打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintZJYSKD(PrintDocument.DocumentRenderer.PrePaymentRenderer renderer, List<string> relatedNoList, object pringModel, bool isSecondPrint, string printOptions)
        {

            //打印接口参数
            PrePaymentPrintModel printModel = pringModel as PrePaymentPrintModel;
            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                printModel.SoftOpeningSourceA4 = null;
                printModel.LogoSourceA4 = null;
            }

            #region 特殊打印情况下单据名称（修改为指定名称）
            PrintSetting(printModel, renderer, relatedNoList, Constants.YSKDTIP, "ZJYSKD", $"PrePaymentDoc", isSecondPrint, printModel.InvoiceNo);
            #endregion
        }

        /// <summary>
        /// 结账
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">打印单关联编码集合</param>
        /// <param name="pringModel">打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintDWJZD(PrintDocument.DocumentRenderer.SettlementRenderer renderer, List<string> relatedNoList, object pringModel, bool isSecondPrint, string printOptions)
        {

            //打印接口参数
            SettlementPrintModel printModel = pringModel as SettlementPrintModel;
            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                printModel.SoftOpeningSourceA4 = null;
                printModel.LogoSourceA4 = null;
            }

            #region 特殊打印情况下单据名称（修改为指定名称）
            // DWJZD and ZJJZD likewise share SettlementRenderer, the JZDTIP prompt and the
            // SettlementDoc template, differing only in history type.
            PrintSetting(printModel, renderer, relatedNoList, Constants.JZDTIP, "DWJZD", $"SettlementDoc", isSecondPrint, printModel.InvoiceNo);
            #endregion
        }

        /// <summary>
        /// 账号结帐
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">打印单关联编码集合</param>
        /// <param name="pringModel">打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintZJJZD(PrintDocument.DocumentRenderer.SettlementRenderer renderer, List<string> relatedNoList, object pringModel, bool isSecondPrint, string printOptions)
        {

            //打印接口参数
            SettlementPrintModel printModel = pringModel as SettlementPrintModel;
            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                printModel.SoftOpeningSourceA4 = null;
                printModel.LogoSourceA4 = null;
            }

            #region 特殊打印情况下单据名称（修改为指定名称）
            PrintSetting(printModel, renderer, relatedNoList, Constants.JZDTIP, "ZJJZD", $"SettlementDoc", isSecondPrint, printModel.InvoiceNo);
            #endregion
        }

        /// <summary>
        /// 换房单
        /// </summary>
        /// <param name="renderer">打印渲染器</param>
        /// <param name="relatedNoList">换房单关联编码集合</param>
        /// <param name="pringModel">换房单打印参数实体</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintHFD(PrintDocument.DocumentRenderer.RoomChangeRenderer renderer, List<string> relatedNoList, object pringModel, bool isSecondPrint, string printOptions)
        {
            //打印接口参数
            RoomChangePrintModel printModel = pringModel as RoomChangePrintModel;
            //A4自定义打印：超板节点控制
            string flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = Constants.SoftOpening
            }).FirstOrDefault()._first_value;
            if (flag == "1")   //打印原始模板 将自定义图片设置为null
            {
                printModel.SoftOpeningSourceA4 = null;
                printModel.LogoSourceA4 = null;
            }

            #region 特殊打印情况下单据名称（修改为指定名称）
            // Second prints prompt directly, while first prints follow the PRINTHF switch and
            // printOptions through IsPrintSetting. The template name is RoomChangeDoc.
            if (isSecondPrint)
            {
                PrintSetting(printModel, renderer, relatedNoList, Constants.RZDTIP, Constants.HFDTIP, $"RoomChangeDoc", isSecondPrint, printModel.InvoiceNo);
            }
            else
            {
                IsPrintSetting(printModel, renderer, relatedNoList, Constants.PRINTHF, Constants.RZDTIP, Constants.HFDTIP, $"RoomChangeDoc", isSecondPrint, printModel.InvoiceNo, printOptions);
            }
            #endregion
        }
        /// <summary>
        /// 设置打印格式和调用的模板路径
        /// </summary>
        /// <param name="printDocStr"></param>
        /// <param name="djName"></param>
        /// <returns></returns>
        private static string SetPrintFormatAndTemplate(string printDocStr, string djName)
        {
            // Resolves the template pack URI in two steps. A non-blank customized list type is
            // tried first; the path built from it is kept only if Application.GetResourceStream
            // can open it, and otherwise the paper type picks a folder. For customized type
            // "PrintQY" and djName "CheckInDoc", the candidate is
            // /PrintDocument;component/Document/PrintQY/CheckInDoc.xaml. If that resource is
            // absent and the paper type is "A4 1/2", the result is
            // /PrintDocument;component/Document/HalfA4/CheckInDoc.xaml.
            string customizedListType = LocalConfigProperties.GetLocalSettingCustomizedListType();
            if (!string.IsNullOrWhiteSpace(customizedListType))
            {
                // The customized value is inserted as it is, so it must match a folder name under
                // Document exactly, and djName must match the XAML file name without its
                // extension.
                string uri = "/PrintDocument;component/Document" + "/" + customizedListType + "/" + djName + ".xaml";
                bool isExist = false;
                try
                {
                    // Serves only as an existence check: any exception from opening the resource
                    // counts as absent, and the returned stream is not used.
                    Application.GetResourceStream(new Uri(uri, UriKind.Relative));
                    isExist = true;
                }
                catch (Exception)
                {
                    isExist = false;
                }
                if (isExist)
                {
                    printDocStr = uri;
                }
            }
            // The fallback runs only while printDocStr is still null. Callers in this class always
            // pass null, so a customized template that is found wins over the paper type.
            if (printDocStr == null)
            {
                // A paper type outside the five cases leaves printDocStr null, and that null is
                // what PrintDoc and RealPrint receive as the template path.
                string type = LocalConfigProperties.GetLocalSettingListType();   //检查->纸张类型
                //根据打印机打印的类型，加载相应的打印模板 A4 1/2为高校版最常用的规格
                switch (type)
                {
                    // Each paper type maps to a folder of the same name, except the two A4
                    // fractions, which map to HalfA4 and One_ThirdA4. These are the same strings
                    // the detail and summary methods write into PrintFormat.
                    case "76":
                        printDocStr = "/PrintDocument;component/Document/76/" + djName + ".xaml";
                        break;
                    case "76_L":
                        printDocStr = "/PrintDocument;component/Document/76_L/" + djName + ".xaml";
                        break;
                    case "76_R":
                        printDocStr = "/PrintDocument;component/Document/76_R/" + djName + ".xaml";
                        break;
                    case "A4 1/2":
                        printDocStr = "/PrintDocument;component/Document/HalfA4/" + djName + ".xaml";
                        break;
                    case "A4 1/3":
                        printDocStr = "/PrintDocument;component/Document/One_ThirdA4/" + djName + ".xaml";
                        break;
                }
            }
            return printDocStr;
        }
        /// <summary>
        /// 打印参数设置（纸张类型+打印模板+打印提示）
        /// </summary>
        /// <param name="pringModel">打印参数实体</param>
        /// <param name="renderer">渲染器</param>
        /// <param name="relatedNoList">打印依据的关联编码</param>
        /// <param name="tipString">点击打印之前的打印提示语句</param>
        /// <param name="constDJ">单据类型</param>
        /// <param name="djName">对应枚举类中Dj_type的类型名称</param>
        /// <param name="isSecondPrint">是否是二次打印（二次打印弹出提醒层）</param>
        private static void PrintSetting(object pringModel, IDocumentRenderer renderer, List<string> relatedNoList, string tipString, string constDJ, string djName, bool isSecondPrint, string invoiceNo)
        {
            // Resolves the template first, then shows the tip with UMessageBox.Show. Only an
            // explicit false cancels. A true or a null result goes on to PrintDoc, because the
            // lifted ! on a null bool? stays null and the condition requires a non-null value.
            string printDocStr = null;
            printDocStr = SetPrintFormatAndTemplate(printDocStr, djName);
            // The title is always TOOLTIPTITLE; tipString is the body supplied by the per-type
            // method.
            var result = UMessageBox.Show(Constants.TOOLTIPTITLE, tipString);
            if (result != null && (bool)!result)
            {
                return;
            }

            // Reached on a true or null answer. PrintDoc then fills in a model if none was given
            // and calls RealPrint, which can still stop if the configured printer is missing.
            PrintDoc(constDJ, printDocStr, pringModel, renderer, relatedNoList, invoiceNo);
        }

        /// <summary>
        /// 验整打印基础设置参数（与打印无关）
        /// </summary>
        /// <param name="pringModel">打印实体</param>
        /// <param name="renderer">渲染解析器</param>
        /// <param name="relatedNoList"></param>
        /// <param name="printSettingCode">code值</param>
        /// <param name="tipString">toolTip提示</param>
        /// <param name="constDJ">打印类型的枚举</param>
        /// <param name="djName">打印的类型（用于查找相应的文件位置）</param>
        /// <param name="isSecondPrint">是否是二次打印（此种情况不用进行开关判断 直接进行打印操作）</param>
        /// <param name="invoiceNo"></param>
        /// <param name="printOptions">打印选项（1->设置开启打印    0->设置关闭打印  不存在时就去直接打印）</param>
        private static void IsPrintSetting(object pringModel, IDocumentRenderer renderer, List<string> relatedNoList, string printSettingCode, string tipString, string constDJ, string djName, bool isSecondPrint, string invoiceNo, string printOptions, int type = 0)
        {
            // The switch value comes from the server constant named by printSettingCode. With type
            // 1 it is read through SearchHSysConstantNew with _isLink set to 1; otherwise it is
            // read through SearchHSysConstant.
            string printSetting = string.Empty;
            if (type == 1)
                printSetting = HotelConnect.SearchHSysConstantNew(new THSysConstant()
                {
                    _code = printSettingCode,
                    _isLink = 1
                }).FirstOrDefault()._first_value;
            else
                printSetting = HotelConnect.SearchHSysConstant(new THSysConstant()
                {
                    _code = printSettingCode
                }).FirstOrDefault()._first_value; //打印设置中对应的单据名称
            // printOptions overrides the server value: "1" forces direct printing and "2" forces
            // no printing. Any other value, including the default "0" from Print, keeps the server
            // value. For example, server "2" with printOptions "1" prints without a prompt, and
            // server "1" with printOptions "2" returns without printing. The lookup above runs
            // first, so the constant row must exist even when the override decides the result.
            if (printOptions == "1") //开启打印
            {
                printSetting = "1";
            }
            else if (printOptions == "2") //关闭打印
            {
                printSetting = "0";
            }
            //判断打印开关是否开启
            if (printSetting == "0") return;
            // The template is resolved only after the off check, so a disabled bill skips the
            // resource check.
            string printDocStr = null;
            printDocStr = SetPrintFormatAndTemplate(printDocStr, djName);
            // "2" prompts and prints unless the answer is explicitly false, and "1" prints
            // directly. Any other value from the server ends the method without printing or saving
            // history.
            if (printSetting == "2") //弹框提示操作
            {
                var result = UMessageBox.Show(Constants.TOOLTIPTITLE, tipString);
                if (result != null && (bool)!result) return;
                PrintDoc(constDJ, printDocStr, pringModel, renderer, relatedNoList, invoiceNo);
            }
            else if (printSetting == "1") //直接打印操作
            {
                // Direct printing still depends on PRINTYL in RealPrint: a "1" there opens the
                // preview instead of sending the job straight to the queue.
                PrintDoc(constDJ, printDocStr, pringModel, renderer, relatedNoList, invoiceNo);
            }
        }

        /// <summary>
        /// 判断是否需要打印
        /// </summary>
        /// <param name="DJ_Type"></param>
        /// <param name="isSecondPrint"></param>
        /// <param name="printOptions"></param>
        /// <returns></returns>
        public static bool IsPrint(string DJ_Type, bool isSecondPrint, string printOptions)
        {
            // Answers whether a bill of this type should print, without printing it. The switch
            // maps each type to a constant code from Dj_TypeViewModel.Dj_TypeCollection and to the
            // text shown in the prompt. First throws InvalidOperationException if the collection
            // has no entry with that Id. Types absent from the switch, such as LFRZD, CKD, RKD,
            // ZHZD and TEAMZHZD, keep the initial values.
            string printDocStr = "";
            string flagStr = "";
            switch (DJ_Type)
            {
                case "HFD":
                    // The constant code here comes from the view model's collection, not from the
                    // Constants.PRINT codes that IsPrintSetting receives. The two checks read the
                    // same switch only if those values agree.
                    printDocStr = Dj_TypeViewModel.Dj_TypeCollection.First(m => m.Id == "HFD")._value;
                    flagStr = "换房";
                    break;
                case "HYCZD":
                    printDocStr = Dj_TypeViewModel.Dj_TypeCollection.First(m => m.Id == "HYCZD")._value;
                    flagStr = "会员充值";
                    break;
                case "HYDJD":
                    printDocStr = Dj_TypeViewModel.Dj_TypeCollection.First(m => m.Id == "HYDJD")._value;
                    flagStr = "会员登记";
                    break;
                case "JFDHLPD":
                    printDocStr = Dj_TypeViewModel.Dj_TypeCollection.First(m => m.Id == "JFDHLPD")._value;
                    flagStr = "积分兑换礼品";
                    break;
                case "MXZD":
                    printDocStr = Dj_TypeViewModel.Dj_TypeCollection.First(m => m.Id == "MXZD")._value;
                    flagStr = "明细账单";
                    break;
                case "TEAMMXZD":
                    printDocStr = Dj_TypeViewModel.Dj_TypeCollection.First(m => m.Id == "TEAMMXZD")._value;
                    flagStr = "团队明细账单";
                    break;
                case "RZD":
                    printDocStr = Dj_TypeViewModel.Dj_TypeCollection.First(m => m.Id == "RZD")._value;
                    flagStr = "入住";
                    break;
                case "TEAMRZD":
                    printDocStr = Dj_TypeViewModel.Dj_TypeCollection.First(m => m.Id == "TEAMRZD")._value;
                    flagStr = "团队入住";
                    break;
                case "YDD":
                    printDocStr = Dj_TypeViewModel.Dj_TypeCollection.First(m => m.Id == "YDD")._value;
                    flagStr = "预定";
                    break;
                case "YDJD":
                    printDocStr = Dj_TypeViewModel.Dj_TypeCollection.First(m => m.Id == "YDJD")._value;
                    flagStr = "预定金";
                    break;
                case "YJD":
                    printDocStr = Dj_TypeViewModel.Dj_TypeCollection.First(m => m.Id == "YJD")._value;
                    flagStr = "预交";
                    break;
                case "TEAMHZZD":
                    printDocStr = Dj_TypeViewModel.Dj_TypeCollection.First(m => m.Id == "TEAMHZZD")._value;
                    flagStr = "团队汇总账单";
                    break;
                case "HZZD":
                    printDocStr = Dj_TypeViewModel.Dj_TypeCollection.First(m => m.Id == "HZZD")._value;
                    flagStr = "汇总账单";
                    break;
                case "DWYSKD":
                    printDocStr = Dj_TypeViewModel.Dj_TypeCollection.First(m => m.Id == "DWYSKD")._value;
                    flagStr = "代付";
                    break;
                case "ZJYSKD":
                    printDocStr = Dj_TypeViewModel.Dj_TypeCollection.First(m => m.Id == "ZJYSKD")._value;
                    flagStr = "账号代付";
                    break;
                case "DWJZD":
                    printDocStr = Dj_TypeViewModel.Dj_TypeCollection.First(m => m.Id == "DWJZD")._value;
                    flagStr = "结账";
                    break;
                case "ZJJZD":
                    printDocStr = Dj_TypeViewModel.Dj_TypeCollection.First(m => m.Id == "ZJJZD")._value;
                    flagStr = "账号结账";
                    break;
            }
            // A second print skips the switch and only asks, using flagStr as the prompt text; it
            // returns false only on an explicit false answer.
            if (isSecondPrint)	//当二次打印时直接提示是否二次打印
            {

                var result1 = UMessageBox.Show(Constants.TOOLTIPTITLE, flagStr);
                if (result1 != null && (bool)!result1)
                {
                    return false;
                }
                return true;
            }
            string Flag = HotelConnect.SearchHSysConstant(new THSysConstant()
            {
                _code = printDocStr
            }).FirstOrDefault()._first_value;
            // As in IsPrintSetting, printOptions "1" sets the flag to "1" and "2" sets it to "0".
            // This happens after the lookup, so the constant row must exist even when the override
            // decides.
            if (printOptions == "1")
            {
                Flag = "1";
            }
            else if (printOptions == "2")
            {
                Flag = "0";
            }
            // "0" returns false, "2" asks and returns false only on an explicit false answer, and
            // "1" returns true. Unlike IsPrintSetting, which does nothing for an unrecognised
            // value, this method returns true for any other flag value.
            if (Flag == "0")//判断打印开关是否开启
            {
                return false;
            }
            else if (Flag == "2")//弹框提示操作
            {

                var result1 = UMessageBox.Show(Constants.TOOLTIPTITLE, flagStr);
                if (result1 != null && (bool)!result1)
                {
                    return false;
                }
                return true;
            }
            else if (Flag == "1")//直接打印操作
            {
                return true;
            }
            else
            {
                return true;
            }

        }
        #endregion
    }

}
