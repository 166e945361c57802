/*
 * Holds a block of script-style validation checks as a static string: contract type with building
 * and unit, rent dates and period, payment amounts, the manager name, and deposits, each returning
 * a message text.
 */
namespace CustomerManagement
{
    public class Key
    {
        /// <summary>
        /// The field is public and not readonly, so any code can replace it. When no check fails,
        /// the script reaches its end without a return.
        /// </summary>
        public static string ToKenCard = "if(contractType == '租房' && buildingArea=='')return '请选择房屋!';   if(contractType == '租房' && unitCode=='')return '合同房间信息未填写!';   if(rentBegin=='')return '请选择【起始日期】!';   if(rentPeriod==''){return '请选择【项目周期】!';}  else {if(rentPeriod =='-1')return '请选择【项目周期】!';}   if(rentEnd=='')return '【截止日期】为空，请选【项目周期】!';  if(ContractState == '2'){    if(cashAmount <= 0 && TransferAmount <= 0 && CheckAmount <= 0)          return '【实收款】保存金额有误,此时不能保存!';  }  if(propertyManagerArchvesName==''){return '【专属管家】名称为空，请选择专属管家!';}  if(contractType=='租房'||contractType=='租车'||contractType=='租户外')  {  if((cheekAmount==''||cheekAmount==null))  {  return '请填写【定金应收】';  }    if(cheekAmount<0)  {  return '【定金应收】应大于0';  }  if((payAmount==''||payAmount==null))  {  return '请填写【支付押金】';  }      if(payAmount<0)  {  return '【支付押金】应大于0';  }  }";
    }
}
