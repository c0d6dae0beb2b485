/*
 * Holds the fixed tree of menu and function modules and answers whether a user may use a given
 * module. The tree is a static list of DataNode entries. Each NodeID comes from ModuleID, and each
 * parent link ties a function to its menu, with top-level menus under parent 0. A user's rights
 * come from the UserACL column of sys_User, a comma-separated list of module numbers that is
 * mapped onto nodes of that static list. The three HasModulePermission overloads then search such
 * a list by NodeID. The list returned for the admin account and by GetFullModuleList is that same
 * shared static object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common.SQLServer;

namespace BLLWork
{
    /// <summary>
    /// 模块编号
    /// 
    /// 主要用于描述当前菜单的位置和上下联系。
    /// 
    /// </summary>
    public enum ModuleID
    {
        /// <summary>
        /// 基础资料
        /// </summary>
        BaseInfo = 1,
        /// <summary>
        /// 仓库设置
        /// </summary>
        WarehouseSet = 11,
        /// <summary>
        /// 新增仓库
        /// </summary>
        AddWarehouse = 111,
        /// <summary>
        /// 删除仓库
        /// </summary>
        DelWarehouse = 112,
        /// <summary>
        /// 更改仓库
        /// </summary>
        ChgWarehouse = 113,
        /// <summary>
        /// 查看仓库资料
        /// </summary>
        QueryWarehouse = 114,

        /// <summary>
        /// 商品资料
        /// </summary>
        GoodInfo = 12,
        /// <summary>
        /// 新增商品
        /// </summary>
        AddGood = 121,
        /// <summary>
        /// 删除商品
        /// </summary>
        DelGood = 122,
        /// <summary>
        /// 修改商品
        /// </summary>
        ChgGood = 123,
        /// <summary>
        /// 查看商品资料
        /// </summary>
        QueryGood = 124,

        /// <summary>
        /// 供应商资料
        /// </summary>
        SupplierInfo = 13,
        /// <summary>
        /// 新增供应商
        /// </summary>
        AddSupplier = 131,
        /// <summary>
        /// 删除供应商
        /// </summary>
        DelSupplier =132,
        /// <summary>
        /// 修改供应商
        /// </summary>
        ChgSupplier = 133,
        /// <summary>
        /// 查看供应商资料
        /// </summary>
        QuerySupplier = 134,

        /// <summary>
        /// 客户资料
        /// </summary>
        CustomerInfo = 14,
        /// <summary>
        /// 新增客户
        /// </summary>
        AddCustomer = 141,
        /// <summary>
        /// 删除客户
        /// </summary>
        DelCustomer = 142,
        /// <summary>
        /// 修改客户
        /// </summary>
        ChgCustomer = 143,
        /// <summary>
        /// 查看客户资料
        /// </summary>
        QueryCustomer = 144,

        /// <summary>
        /// 职员资料
        /// </summary>
        EmployeeInfo = 15,
        /// <summary>
        /// 新增职员
        /// </summary>
        AddEmployee = 151,
        /// <summary>
        /// 删除职员
        /// </summary>
        DelEmployee = 152,
        /// <summary>
        /// 修改职员
        /// </summary>
        ChgEmployee = 153,
        /// <summary>
        /// 查看职员资料
        /// </summary>
        QueryEmployee = 154,

        /// <summary>
        /// 收支类别设置
        /// </summary>
        RecvPayTypeSet = 16,
        /// <summary>
        /// 新增收支类别
        /// </summary>
        AddRecvPayType = 161,
        /// <summary>
        /// 删除收支类别
        /// </summary>
        DelRecvPayType = 162,
        /// <summary>
        /// 修改收支类别
        /// </summary>
        ChgRecvPayType = 163,

        /// <summary>
        /// 结算方式设置
        /// </summary>
        PayMethodSet = 17,
        /// <summary>
        /// 新增结算方式
        /// </summary>
        AddPayMethod = 171,
        /// <summary>
        /// 删除结算方式
        /// </summary>
        DelPayMethod = 172,
        /// <summary>
        /// 修改结算方式
        /// </summary>
        ChgPayMethod = 173,

        /// <summary>
        /// 库存初始化
        /// </summary>
        InitialCount = 18,
        /// <summary>
        /// 导入商品资料
        /// </summary>
        ImportGoodInfo = 19,

        /// <summary>
        /// 进货管理
        /// </summary>
        BuyManage = 2,
        /// <summary>
        /// 采购入库
        /// </summary>
        BuyIn = 21,
        /// <summary>
        /// 新增采购入库
        /// </summary>
        AddBuyIn = 211,
        /// <summary>
        /// 删除采购入库
        /// </summary>
        DelBuyIn = 212,
        /// <summary>
        /// 修改采购入库
        /// </summary>
        ChgBuyIn = 213,
        /// <summary>
        /// 查询采购入库记录
        /// </summary>
        QueryBuyIn = 214,


        /// <summary>
        /// 采购退货
        /// </summary>
        BuyOut = 22,
        /// <summary>
        /// 新增采购退货
        /// </summary>
        AddBuyOut = 221,
        /// <summary>
        /// 删除采购退货
        /// </summary>
        DelBuyOut = 222,
        /// <summary>
        /// 修改采购退货
        /// </summary>
        ChgBuyOut = 223,        
        /// <summary>
        /// 查询采购退货记录
        /// </summary>
        QueryBuyOut = 224,
        /// <summary>
        /// 销售管理
        /// </summary>
        SellManage = 3,
        /// <summary>
        /// 销售出库
        /// </summary>
        SellOut = 31,
        /// <summary>
        /// 新增销售出库
        /// </summary>
        AddSellOut = 311,
        /// <summary>
        /// 删除销售出库
        /// </summary>
        DelSellOut = 312,
        /// <summary>
        /// 修改销售出库
        /// </summary>
        ChgSellOut = 313,
        /// <summary>
        /// 查询销售出库记录
        /// </summary>
        QuerySellOut = 314,

        /// <summary>
        /// 销售退货
        /// </summary>
        SellIn = 32,
        /// <summary>
        /// 新增销售退货
        /// </summary>
        AddSellIn = 321,
        /// <summary>
        /// 删除销售退货
        /// </summary>
        DelSellIn = 322,
        /// <summary>
        /// 修改销售退货
        /// </summary>
        ChgSellIn = 323,
        /// <summary>
        /// 查询销售退货记录
        /// </summary>
        QuerySellIn = 324,
        /// <summary>
        /// POS销售
        /// </summary>
        PosSell = 33,

        /// <summary>
        /// 存货管理
        /// </summary>
        StockManage = 4,
        /// <summary>
        /// 仓库调拨
        /// </summary>
        StockExchange = 41,
        /// <summary>
        /// 其他库存变动
        /// </summary>
        StockOther = 42,
        /// <summary>
        /// 新增其他库存变动
        /// </summary>
        AddStockOther = 421,
        /// <summary>
        /// 删除其他库存变动
        /// </summary>
        DelStockOther = 422,
        /// <summary>
        /// 修改其他库存变动
        /// </summary>
        ChgStockOther = 423,
        /// <summary>
        /// 查询其他库存变动记录
        /// </summary>
        QueryStockOther = 424,
        /// <summary>
        /// 查看当前库存
        /// </summary>
        ViewCurrentCount = 43,

        /// <summary>
        /// 财务管理
        /// </summary>
        CashManage = 5,
        /// <summary>
        /// 收款单
        /// </summary>
        Recv = 51,
        /// <summary>
        /// 新增收款单
        /// </summary>
        AddRecv = 511,
        /// <summary>
        /// 删除收款单
        /// </summary>
        DelRecv = 512,
        /// <summary>
        /// 修改收款单
        /// </summary>
        ChgRecv = 513,
        /// <summary>
        /// 查询收款单
        /// </summary>
        QueryRecv = 514,

        /// <summary>
        /// 付款单
        /// </summary>
        Pay = 52,

        /// <summary>
        /// 新增付款单
        /// </summary>
        AddPay = 521,
        /// <summary>
        /// 删除付款单
        /// </summary>
        DelPay = 522,
        /// <summary>
        /// 修改付款单
        /// </summary>
        ChgPay = 523,
        /// <summary>
        /// 查询付款单
        /// </summary>
        QueryPay = 524,

        /// <summary>
        /// 其他收入支出
        /// </summary>
        PayRecvOther = 53,

        /// <summary>
        /// 新增其他收入支出
        /// </summary>
        AddPayRecvOther = 531,
        /// <summary>
        /// 删除其他收入支出
        /// </summary>
        DelPayRecvOther = 532,
        /// <summary>
        /// 修改其他收入支出
        /// </summary>
        ChgPayRecvOther = 533,
        /// <summary>
        /// 查询其他收入支出
        /// </summary>
        QueryPayRecvOther = 534,
        /// <summary>
        /// 查看现金银行
        /// </summary>
        ViewCurrentCash = 54,
        /// <summary>
        /// 查看经营报表
        /// </summary>
        ViewReport=55,

        /// <summary>
        /// 系统管理
        /// </summary>
        SysManage = 6,
        /// <summary>
        /// 操作员管理
        /// </summary>
        UserManage = 61,

        /// <summary>
        /// 新增操作员
        /// </summary>
        AddUser = 611,
        /// <summary>
        /// 删除操作员
        /// </summary>
        DelUser = 612,
        /// <summary>
        /// 修改操作员
        /// </summary>
        ChgUser = 613,
        /// <summary>
        /// 查询操作员
        /// </summary>
        QueryUser = 614,

        /// <summary>
        /// 选项配置
        /// </summary>
        SysSet = 62,
        /// <summary>
        /// 修改密码
        /// </summary>
        ChgPwd = 63,
        /// <summary>
        /// 数据备份
        /// </summary>
        BackupData = 64,
        /// <summary>
        /// 数据恢复
        /// </summary>
        RestoreData = 65,
        /// <summary>
        /// 数据清理
        /// </summary>
        ClearData = 66
    }

    
    /// <summary>
    /// 用户权限描述
    /// 
    /// 用于给用户指定描述菜单权限和各功能权限。
    /// 
    /// </summary>
    public class ModulePermission
    {
        /// <summary>
        /// 系统实际存在的模块列表
        /// </summary>
        public static List<Common.DataNode> ModuleList = null;

        /// <summary>
        /// 系统安装时保留的系统模块
        /// </summary>
        public static List<Common.DataNode> SysModuleList = new List<Common.DataNode>()
        {
            //NodeID,ParentID,SortID,NodeText,NodeTag
            #region 基础资料
            new Common.DataNode((int)ModuleID.BaseInfo,0,0,"基础资料",""),
                new Common.DataNode((int)ModuleID.WarehouseSet,(int)ModuleID.BaseInfo,0,"仓库设置",""),
                    new Common.DataNode((int)ModuleID.AddWarehouse,(int)ModuleID.WarehouseSet,0,"新增仓库",""),
                    new Common.DataNode((int)ModuleID.DelWarehouse,(int)ModuleID.WarehouseSet,0,"删除仓库",""),
                    new Common.DataNode((int)ModuleID.ChgWarehouse,(int)ModuleID.WarehouseSet,0,"修改仓库",""),
                    new Common.DataNode((int)ModuleID.QueryWarehouse,(int)ModuleID.WarehouseSet,0,"查询仓库",""),
                new Common.DataNode((int)ModuleID.GoodInfo,(int)ModuleID.BaseInfo,0,"商品资料",""),
                    new Common.DataNode((int)ModuleID.AddGood,(int)ModuleID.GoodInfo,0,"新增商品",""),
                    new Common.DataNode((int)ModuleID.DelGood,(int)ModuleID.GoodInfo,0,"删除商品",""),
                    new Common.DataNode((int)ModuleID.ChgGood,(int)ModuleID.GoodInfo,0,"修改商品",""),
                    new Common.DataNode((int)ModuleID.QueryGood,(int)ModuleID.GoodInfo,0,"查询商品",""),
                new Common.DataNode((int)ModuleID.SupplierInfo,(int)ModuleID.BaseInfo,0,"供应商资料",""),
                    new Common.DataNode((int)ModuleID.AddSupplier,(int)ModuleID.SupplierInfo,0,"新增供应商",""),
                    new Common.DataNode((int)ModuleID.DelSupplier,(int)ModuleID.SupplierInfo,0,"删除供应商",""),
                    new Common.DataNode((int)ModuleID.ChgSupplier,(int)ModuleID.SupplierInfo,0,"修改供应商",""),
                    new Common.DataNode((int)ModuleID.QuerySupplier,(int)ModuleID.SupplierInfo,0,"查询供应商",""),
                new Common.DataNode((int)ModuleID.CustomerInfo,(int)ModuleID.BaseInfo,0,"客户资料",""),
                    new Common.DataNode((int)ModuleID.AddCustomer,(int)ModuleID.CustomerInfo,0,"新增客户",""),
                    new Common.DataNode((int)ModuleID.DelCustomer,(int)ModuleID.CustomerInfo,0,"删除客户",""),
                    new Common.DataNode((int)ModuleID.ChgCustomer,(int)ModuleID.CustomerInfo,0,"修改客户",""),
                    new Common.DataNode((int)ModuleID.QueryCustomer,(int)ModuleID.CustomerInfo,0,"查询客户",""),
                new Common.DataNode((int)ModuleID.EmployeeInfo,(int)ModuleID.BaseInfo,0,"职员资料",""),
                    new Common.DataNode((int)ModuleID.AddEmployee,(int)ModuleID.EmployeeInfo,0,"新增职员",""),
                    new Common.DataNode((int)ModuleID.DelEmployee,(int)ModuleID.EmployeeInfo,0,"删除职员",""),
                    new Common.DataNode((int)ModuleID.ChgEmployee,(int)ModuleID.EmployeeInfo,0,"修改职员",""),
                    new Common.DataNode((int)ModuleID.QueryEmployee,(int)ModuleID.EmployeeInfo,0,"查询职员",""),
                new Common.DataNode((int)ModuleID.RecvPayTypeSet,(int)ModuleID.BaseInfo,0,"收支类别设置",""),
                    new Common.DataNode((int)ModuleID.AddRecvPayType,(int)ModuleID.RecvPayTypeSet,0,"新增收支类别",""),
                    new Common.DataNode((int)ModuleID.DelRecvPayType,(int)ModuleID.RecvPayTypeSet,0,"删除收支类别",""),
                    new Common.DataNode((int)ModuleID.ChgRecvPayType,(int)ModuleID.RecvPayTypeSet,0,"修改收支类别",""),
                new Common.DataNode((int)ModuleID.PayMethodSet,(int)ModuleID.BaseInfo,0,"结算方式设置",""),
                    new Common.DataNode((int)ModuleID.AddPayMethod,(int)ModuleID.PayMethodSet,0,"新增结算方式",""),
                    new Common.DataNode((int)ModuleID.DelPayMethod,(int)ModuleID.PayMethodSet,0,"删除结算方式",""),
                    new Common.DataNode((int)ModuleID.ChgPayMethod,(int)ModuleID.PayMethodSet,0,"修改结算方式",""),
                new Common.DataNode((int)ModuleID.InitialCount,(int)ModuleID.BaseInfo,0,"库存初始化",""),
                new Common.DataNode((int)ModuleID.ImportGoodInfo,(int)ModuleID.BaseInfo,0,"导入商品资料",""),

            #endregion

            #region 进货管理
            new Common.DataNode((int)ModuleID.BuyManage,0,0,"进货管理",""),
                new Common.DataNode((int)ModuleID.BuyIn,(int)ModuleID.BuyManage,0,"采购入库",""),
                    new Common.DataNode((int)ModuleID.AddBuyIn,(int)ModuleID.BuyIn,0,"新增采购入库",""),
                    new Common.DataNode((int)ModuleID.DelBuyIn,(int)ModuleID.BuyIn,0,"删除采购入库",""),
                    new Common.DataNode((int)ModuleID.ChgBuyIn,(int)ModuleID.BuyIn,0,"修改采购入库",""),
                    new Common.DataNode((int)ModuleID.QueryBuyIn,(int)ModuleID.BuyIn,0,"查询采购入库",""),
                new Common.DataNode((int)ModuleID.BuyOut,(int)ModuleID.BuyManage,0,"采购退货",""),
                    new Common.DataNode((int)ModuleID.AddBuyOut,(int)ModuleID.BuyOut,0,"新增采购退货",""),
                    new Common.DataNode((int)ModuleID.DelBuyOut,(int)ModuleID.BuyOut,0,"删除采购退货",""),
                    new Common.DataNode((int)ModuleID.ChgBuyOut,(int)ModuleID.BuyOut,0,"修改采购退货",""),
                    new Common.DataNode((int)ModuleID.QueryBuyOut,(int)ModuleID.BuyOut,0,"查询采购退货",""),
            #endregion

            #region 销售管理
            new Common.DataNode((int)ModuleID.SellManage,0,0,"销售管理",""),
                new Common.DataNode((int)ModuleID.SellOut,(int)ModuleID.SellManage,0,"销售出库",""),
                    new Common.DataNode((int)ModuleID.AddSellOut,(int)ModuleID.SellOut,0,"新增销售出库",""),
                    new Common.DataNode((int)ModuleID.DelSellOut,(int)ModuleID.SellOut,0,"删除销售出库",""),
                    new Common.DataNode((int)ModuleID.ChgSellOut,(int)ModuleID.SellOut,0,"修改销售出库",""),
                    new Common.DataNode((int)ModuleID.QuerySellOut,(int)ModuleID.SellOut,0,"查询销售出库",""),
                new Common.DataNode((int)ModuleID.SellIn,(int)ModuleID.SellManage,0,"销售退货",""),
                    new Common.DataNode((int)ModuleID.AddSellIn,(int)ModuleID.SellIn,0,"新增销售退货",""),
                    new Common.DataNode((int)ModuleID.DelSellIn,(int)ModuleID.SellIn,0,"删除销售退货",""),
                    new Common.DataNode((int)ModuleID.ChgSellIn,(int)ModuleID.SellIn,0,"修改销售退货",""),
                    new Common.DataNode((int)ModuleID.QuerySellIn,(int)ModuleID.SellIn,0,"查询销售退货",""),
                new Common.DataNode((int)ModuleID.PosSell,(int)ModuleID.SellManage,0,"POS销售",""),
            #endregion

            #region 存货管理
            new Common.DataNode((int)ModuleID.StockManage,0,0,"存货管理",""),
                new Common.DataNode((int)ModuleID.StockExchange,(int)ModuleID.StockManage,0,"仓库调拨",""),
                new Common.DataNode((int)ModuleID.StockOther,(int)ModuleID.StockManage,0,"其他库存变动",""),
                    new Common.DataNode((int)ModuleID.AddStockOther,(int)ModuleID.StockOther,0,"新增其他库存变动",""),
                    new Common.DataNode((int)ModuleID.DelStockOther,(int)ModuleID.StockOther,0,"删除其他库存变动",""),
                    new Common.DataNode((int)ModuleID.ChgStockOther,(int)ModuleID.StockOther,0,"修改其他库存变动",""),
                    new Common.DataNode((int)ModuleID.QueryStockOther,(int)ModuleID.StockOther,0,"查询其他库存变动",""),
                new Common.DataNode((int)ModuleID.ViewCurrentCount,(int)ModuleID.StockManage,0,"查看当前库存",""),
            #endregion
            #region 财务管理
            new Common.DataNode((int)ModuleID.CashManage,0,0,"财务管理",""),
                new Common.DataNode((int)ModuleID.Recv,(int)ModuleID.CashManage,0,"收款单",""),
                    new Common.DataNode((int)ModuleID.AddRecv,(int)ModuleID.Recv,0,"新增收款单",""),
                    new Common.DataNode((int)ModuleID.DelRecv,(int)ModuleID.Recv,0,"删除收款单",""),
                    new Common.DataNode((int)ModuleID.ChgRecv,(int)ModuleID.Recv,0,"修改收款单",""),
                    new Common.DataNode((int)ModuleID.QueryRecv,(int)ModuleID.Recv,0,"查询收款单",""),

                new Common.DataNode((int)ModuleID.Pay,(int)ModuleID.CashManage,0,"付款单",""),
                    new Common.DataNode((int)ModuleID.AddPay,(int)ModuleID.Pay,0,"新增付款单",""),
                    new Common.DataNode((int)ModuleID.DelPay,(int)ModuleID.Pay,0,"删除付款单",""),
                    new Common.DataNode((int)ModuleID.ChgPay,(int)ModuleID.Pay,0,"修改付款单",""),
                    new Common.DataNode((int)ModuleID.QueryPay,(int)ModuleID.Pay,0,"查询付款单",""),

                new Common.DataNode((int)ModuleID.PayRecvOther,(int)ModuleID.CashManage,0,"其他收入支出",""),
                    new Common.DataNode((int)ModuleID.AddPayRecvOther,(int)ModuleID.PayRecvOther,0,"新增其他收入支出",""),
                    new Common.DataNode((int)ModuleID.DelPayRecvOther,(int)ModuleID.PayRecvOther,0,"删除其他收入支出",""),
                    new Common.DataNode((int)ModuleID.ChgPayRecvOther,(int)ModuleID.PayRecvOther,0,"修改其他收入支出",""),
                    new Common.DataNode((int)ModuleID.QueryPayRecvOther,(int)ModuleID.PayRecvOther,0,"查询其他收入支出",""),

                new Common.DataNode((int)ModuleID.ViewCurrentCash,(int)ModuleID.CashManage,0,"查看现金银行",""),
                new Common.DataNode((int)ModuleID.ViewReport, (int)ModuleID.CashManage, 0, "查看经营报表", ""),
            #endregion
            #region 系统管理
            new Common.DataNode((int)ModuleID.SysManage,0,0,"系统管理",""),
                new Common.DataNode((int)ModuleID.UserManage,(int)ModuleID.SysManage,0,"操作员管理",""),
                    new Common.DataNode((int)ModuleID.AddUser,(int)ModuleID.UserManage,0,"新增操作员",""),
                    new Common.DataNode((int)ModuleID.DelUser,(int)ModuleID.UserManage,0,"删除操作员",""),
                    new Common.DataNode((int)ModuleID.ChgUser,(int)ModuleID.UserManage,0,"修改操作员",""),
                    new Common.DataNode((int)ModuleID.QueryUser,(int)ModuleID.UserManage,0,"查询操作员",""),
                new Common.DataNode((int)ModuleID.SysSet,(int)ModuleID.SysManage,0,"选项配置",""),
                new Common.DataNode((int)ModuleID.ChgPwd,(int)ModuleID.SysManage,0,"修改密码",""),
                new Common.DataNode((int)ModuleID.BackupData,(int)ModuleID.SysManage,0,"数据备份",""),
                new Common.DataNode((int)ModuleID.RestoreData,(int)ModuleID.SysManage,0,"数据恢复",""),
                new Common.DataNode((int)ModuleID.ClearData,(int)ModuleID.SysManage,0,"数据清理","")
            #endregion

        };

        /// <summary>
        /// 根据模块编号获取模块资料
        /// </summary>
        /// <param name="moduleID">模块编号</param>
        /// <returns>模块资料</returns>
        public static Common.DataNode GetModuleDataNode(int moduleID)
        {
            // Stays null when no node matches, and that null is the result callers test for.
            Common.DataNode ret = null;
            try
            {
                // Scans the static SysModuleList, not ModuleList, so lookups need no prior loading
                // step. Module numbers follow a layout, for example 211 (AddBuyIn) under 21
                // (BuyIn) under 2 (BuyManage), but the lookup only compares NodeID and never reads
                // the digits.
                for (int i = 0; i < SysModuleList.Count; i++)
                {
                    // The first node with an equal NodeID wins, so each module number must appear
                    // only once in the tree for the lookup to give a stable answer.
                    if (SysModuleList[i].NodeID == moduleID)
                    {
                        ret = SysModuleList[i];
                        break;
                    }
                    
                }
            }
            catch (System.Exception)
            {
                ret = null;
            }
            // Callers must test for null before they use the node, because any number outside the
            // tree, such as 0 or 99, comes back as null.
            return ret;
        }

        /// <summary>
        /// 获取某用户的模块列表
        /// </summary>
        /// <param name="userID">UserID</param>
        /// <returns>Module对象构成的列表</returns>
        public static List<Common.DataNode> GetUserModuleList(int userID)
        {
            // Null is the failure result. An unknown user, a database error or a bad ACL entry all
            // end as null, and the userID overload of HasModulePermission turns that null into a
            // denial.
            List<Common.DataNode> ret = null;
            try
            {
                DataSet ds = null;
                // Reads the account row by UserID. When no row matches, Rows[0] below throws and
                // the catch makes the whole method return null.
                ds = DbHelperSQL.Query("select UserName,UserACL from sys_User where UserID="+userID);
                // Only the first returned row is read.
                string userName=ds.Tables[0].Rows[0]["UserName"].ToString();
                // ToString turns a database NULL in UserACL into an empty string, and the check
                // below treats that as having no rights.
                string userACL = ds.Tables[0].Rows[0]["UserACL"].ToString();

                // The account named admin gets the whole tree, whatever its UserACL holds. The
                // name is compared exactly and case-sensitively, so "Admin" goes through the ACL
                // path.
                if (userName == "admin")
                {
                    // Returns the shared static list itself, not a copy. A caller that adds to it
                    // or removes from it changes the tree for every later lookup and for
                    // GetModuleDataNode.
                    ret = SysModuleList;
                }
                else
                {
                    // Every other user gets a fresh list. An empty ACL therefore yields an empty
                    // list rather than null, and every permission check on that list fails.
                    ret = new List<Common.DataNode>();

                    // Checked before Split, because Split on an empty string returns one empty
                    // piece. int.Parse would fail on that piece and turn an account with no rights
                    // into a null result.
                    if (userACL != "")
                    {
                        // The ACL is a comma-separated list of module numbers. For example,
                        // "1,11,114" gives BaseInfo, WarehouseSet and QueryWarehouse, in that
                        // order. Duplicates are kept, so "11,11" yields WarehouseSet twice.
                        string[] ss = userACL.Split(',');
                        int m = 0;
                        for (int i = 0; i < ss.Length; i++)
                        {
                            // int.Parse throws on a piece that is not a number, such as the empty
                            // piece after the trailing comma in "1,11,". The catch then discards
                            // the whole list, not just that entry.
                            m = int.Parse(ss[i]);
                            // A number with no matching module is skipped, so the rights after it
                            // still count.
                            Common.DataNode dataNode = GetModuleDataNode(m);
                            // The result keeps the order of the ACL, not the order of the tree.
                            if (dataNode != null)
                                ret.Add(dataNode);
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                ret = null;
            }
            return ret;
        }

        /// <summary>
        /// 获取全部模块列表
        /// </summary>
        /// <returns>Module对象构成的列表</returns>
        public static List<Common.DataNode> GetFullModuleList()
        {
            // Hands back whatever SysModuleList currently refers to. It is the same object given
            // to the admin account, so changes made through either result are shared.
            List<Common.DataNode> ret = null;
            try
            {
                ret = SysModuleList;
            }
            catch (System.Exception)
            {
                ret = null;
            }
            return ret;
        }
       
        /// <summary>
        /// 判断某人是否拥有使用某模块的权限
        /// 
        /// 特指直接拥有（非继承）该模块权限,而不具备使用该模块下的子模块权限。
        /// 
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="moduleID">模块ID</param>
        /// <returns>true表示拥有权限，false表示不具备</returns>
        public static bool HasModulePermission(int userID, ModuleID moduleID)
        {
            // Any failure gives false, so an error always denies access.
            bool ret = false;
            try
            {
                // Each call queries sys_User again through GetUserModuleList. For several checks
                // in a row, load the list once and use the overload that takes a list.
                List<Common.DataNode> modulelist = GetUserModuleList(userID);
                // A null list means the user lookup failed, so the answer stays false.
                if (modulelist != null)
                {
                    for (int i = 0; i < modulelist.Count; i++)
                    {
                        Common.DataNode dataNode = modulelist[i];
                        // Only an exact NodeID match counts. Holding AddGood (121) does not grant
                        // GoodInfo (12), and holding GoodInfo does not grant AddGood.
                        if (dataNode.NodeID == (int)moduleID)
                        {
                            ret = true;
                            break;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 判断某人是否拥有使用某模块的权限
        /// 
        /// 特指直接拥有（非继承）该模块权限,而不具备使用该模块下的子模块权限。
        /// </summary>
        /// <param name="moduleList">模块列表</param>
        /// <param name="moduleID">模块ID</param>
        /// <returns>true表示拥有权限，false表示不具备</returns>
        public static bool HasModulePermission(List<Common.DataNode> moduleList, ModuleID moduleID)
        {
            // Performs the same direct match as the userID overload, but on a list the caller
            // already holds. No database access happens here, and a null or empty list gives
            // false.
            bool ret = false;
            try
            {
                if (moduleList != null)
                {
                    for (int i = 0; i < moduleList.Count; i++)
                    {
                        Common.DataNode dataNode = moduleList[i];
                        // The enum value is cast to int so it can be compared with the integer
                        // NodeID that the tree and the ACL carry.
                        if (dataNode.NodeID == (int)moduleID)
                        {
                            ret = true;
                            break;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 判断某人是否拥有使用某模块的权限
        /// 
        /// 特指拥有（含继承）该模块权限,即可以具备该模块下的子模块权限。
        /// 
        /// </summary>
        /// <param name="fullList">所有模块的列表</param>
        /// <param name="moduleList">用户自带模块列表</param>
        /// <param name="moduleID">模块ID</param>
        /// <param name="includeChildren">包括子模块</param>
        /// <returns>true表示拥有权限，false表示不具备</returns>
        public static bool HasModulePermission(List<Common.DataNode> fullList,List<Common.DataNode> moduleList, ModuleID moduleID,bool includeChildren)
        {
            // includeChildren chooses between two tests: a direct match only, or a match that also
            // accepts a right held on one of the module's children.
            bool ret = false;
            try
            {
                if (includeChildren)
                {
                    bool mHas = false;
                    // With a null moduleList the child search is skipped as well, so the result is
                    // false even when children are requested.
                    if (moduleList != null)
                    {
                        // First pass: the same direct match on the module itself.
                        for (int i = 0; i < moduleList.Count; i++)
                        {
                            Common.DataNode dataNode = moduleList[i];
                            if (dataNode.NodeID == (int)moduleID)
                            {
                                mHas = true;
                                break;
                            }
                        }
                        // The child search runs only when the module itself is not held, so a
                        // direct right skips the nested scan.
                        if (!mHas)
                        {
                            // Children are taken from fullList, not from the user's list, so they
                            // are found even for a module the user does not hold. The probe node
                            // is built from the module number alone. For example, if GetChildren
                            // returns AddGood through QueryGood for GoodInfo (12), a user holding
                            // only QueryGood (124) passes a check on GoodInfo.
                            List<Common.DataNode> children=Common.TreeViewOperate.GetChildren(fullList,new Common.DataNode((int)moduleID,0,0,"",""));
                            // A null child list leaves the result at false.
                            if (children != null)
                            {
                                // The nested scan compares every child with every held module and
                                // stops at the first shared NodeID. Its cost grows with the number
                                // of children times the number of held modules.
                                for (int i = 0; i < children.Count; i++)
                                {
                                    for (int j = 0; j < moduleList.Count; j++)
                                    {
                                        Common.DataNode dataNode = moduleList[j];
                                        if (dataNode.NodeID == children[i].NodeID)
                                        {
                                            mHas = true;
                                            break;
                                        }
                                    }
                                    // Leaves the outer loop as well once the inner loop has found
                                    // a match.
                                    if (mHas)
                                        break;
                                }
                            }
                        }
                    }
                    // mHas covers both outcomes: a direct hit, or a hit on any child returned for
                    // the module.
                    ret = mHas;
                }
                else
                {
                    // Without includeChildren this branch is the same direct match as the
                    // two-argument overload.
                    if (moduleList != null)
                    {
                        for (int i = 0; i < moduleList.Count; i++)
                        {
                            Common.DataNode dataNode = moduleList[i];
                            if (dataNode.NodeID == (int)moduleID)
                            {
                                ret = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                // An exception thrown by GetChildren or by the scans also yields false.
                ret = false;
            }
            return ret;
        }
        
    }
}
