/*
 * Decides whether master records, documents and users are still referenced by business documents,
 * and builds document numbers. Each busy check asks one table after another for rows holding the
 * given ID. It returns true at the first table whose count is above zero, so later tables are
 * queried only when earlier ones have none. None of these methods catches exceptions, so database
 * errors reach the caller. GetTransNO combines a per-type code and counter kept in TransactionType
 * with the server date and the static ClientID.
 */
using System;
using System.Data;
using Common.SQLServer;

namespace BLLWork
{
    /// <summary>
    /// 业务操作类。
    /// 
    /// 负责：
    /// 1.业务单据的删除时检查该记录是否做过修改（是否发生过其他收支、付款、收款等），如果做过则判断为繁忙不允许删除。
    /// 2.业务单据的删除时检查该记录是否开过立账单（如Recv,Pay表是否有关联记录），如果开过则判断为繁忙不允许删除。
    /// 3.业务单据的单号生成。
    /// 
    /// </summary>
    public class TransOP
    {
        #region 属性声明
        /// <summary>
        /// 生成业务单据时的客户端编号。
        /// </summary>
        public static int ClientID
        {
            // Shared by all callers in the process and 0 until set. GetTransNO pads it to two
            // digits, so 0 gives "00" and 7 gives "07".
            get;
            set;
        }
        #endregion

        #region 对各资料的检查

        /// <summary>
        /// 检查某个仓库记录是否处于繁忙状态。
        /// 
        /// (1)检查Buy,Sell,TransOther,PayRecvOther各表，是否可以找到引用的仓库,如能则判断为不能删除，则不允许删除，否则允许删除;
        /// 
        /// </summary>
        /// <param name="warehouseID">仓库ID</param>
        /// <returns>如果繁忙则返回true，否则返回false</returns>
        public static bool IsWarehouseBusy(int warehouseID)
        {
            // Checks run in the order Buy, Sell, TransOther, then PayRecvOther. A warehouse used
            // only in PayRecvOther costs four count queries before true comes back.
            bool ret = false;

            IXDEBEX.BLL.Buy buy = new IXDEBEX.BLL.Buy();
            // The filter string is built from the integer ID, for example "WarehouseID=5", so only
            // rows holding exactly that number count.
            if (buy.GetRecordCount("WarehouseID=" + warehouseID) > 0)
            {
                ret = true;
                return ret;
            }

            IXDEBEX.BLL.Sell sell = new IXDEBEX.BLL.Sell();
            if (sell.GetRecordCount("WarehouseID=" + warehouseID) > 0)
            {
                ret = true;
                return ret;
            }

            IXDEBEX.BLL.TransOther transOther = new IXDEBEX.BLL.TransOther();
            if (transOther.GetRecordCount("WarehouseID=" + warehouseID) > 0)
            {
                ret = true;
                return ret;
            }

            IXDEBEX.BLL.PayRecvOther payRecvOther = new IXDEBEX.BLL.PayRecvOther();
            if (payRecvOther.GetRecordCount("WarehouseID=" + warehouseID) > 0)
            {
                ret = true;
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// 检查某个商品分组是否处于繁忙状态。
        /// 
        /// (1)检查base_Goods表，是否可以找到
        /// 
        /// </summary>
        /// <param name="goodsGroupID">商品分组ID</param>
        /// <returns>如果繁忙则返回true，否则返回false</returns>
        public static bool IsGoodsGroupBusy(int goodsGroupID)
        {
            bool ret = false;

            // A goods group counts as busy only while base_Goods rows point at it; documents are
            // not checked.
            IXDEBEX.BLL.base_Goods goods = new IXDEBEX.BLL.base_Goods();
            if (goods.GetRecordCount("GoodsGroupID=" + goodsGroupID) > 0)
            {
                ret = true;
                return ret;
            }

            return ret;
        }


        /// <summary>
        /// 检查某个商品记录是否处于繁忙状态。
        /// 
        /// 主要检查该商品对应的各业务单据明细表。
        /// 也就是BuyDetail,SellDetail,TransOtherDetail几个表，是否可以找到引用的商品，如能则判断为不能删除，则不允许删除，否则允许删除。
        /// </summary>
        /// <param name="goodsID">商品ID</param>
        /// <returns>如果繁忙则返回true，否则返回false</returns>
        public static bool IsGoodsBusy(int goodsID)
        {
            bool ret = false;

            // Searches the detail tables because goods are referenced per line, not on the
            // document header. The document's warehouse is ignored here, unlike in the
            // two-argument overload.
            IXDEBEX.BLL.BuyDetail buyDetail = new IXDEBEX.BLL.BuyDetail();
            if (buyDetail.GetRecordCount("GoodsID=" + goodsID) > 0)
            {
                ret = true;
                return ret;
            }

            IXDEBEX.BLL.SellDetail sellDetail = new IXDEBEX.BLL.SellDetail();
            if (sellDetail.GetRecordCount("GoodsID=" + goodsID) > 0)
            {
                ret = true;
                return ret;
            }

            IXDEBEX.BLL.TransOtherDetail transOtherDetail = new IXDEBEX.BLL.TransOtherDetail();
            if (transOtherDetail.GetRecordCount("GoodsID=" + goodsID) > 0)
            {
                ret = true;
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 检查某个商品记录是否在某个仓库上繁忙
        /// </summary>
        /// <param name="goodsID">商品ID</param>
        /// <param name="warehouseID">仓库ID</param>
        /// <returns></returns>
        public static bool IsGoodsBusy(int goodsID,int warehouseID)
        {
            bool ret = false;

            DataSet ds = null;
            // Joins each header to its detail lines, so a goods line counts only when its document
            // belongs to the given warehouse. For example, goods 8 on a sale from warehouse 2
            // makes IsGoodsBusy(8, 2) true but leaves IsGoodsBusy(8, 3) false if nothing else uses
            // it there.
            ds = DbHelperSQL.Query("select count(*) from Buy,BuyDetail where Buy.WarehouseID="+warehouseID+" and BuyDetail.GoodsID=" + goodsID + " and Buy.BuyID=BuyDetail.BuyID");
            // count(*) without GROUP BY always returns one row, with zero when nothing matches,
            // and SQL Server returns it as int, so the unboxing cast holds.
            if ((int)ds.Tables[0].Rows[0][0] > 0)
            {
                ret = true;
                return ret;
            }


            ds = DbHelperSQL.Query("select count(*) from Sell,SellDetail where Sell.WarehouseID="+warehouseID+" and SellDetail.GoodsID=" + goodsID + " and Sell.SellID=SellDetail.SellID");
            if ((int)ds.Tables[0].Rows[0][0] > 0)
            {
                ret = true;
                return ret;
            }


            // TransOther headers and details are joined on TransID.
            ds = DbHelperSQL.Query("select count(*) from TransOther,TransOtherDetail where TransOther.WarehouseID="+warehouseID+" and TransOtherDetail.GoodsID=" + goodsID + " and TransOther.TransID=TransOtherDetail.TransID");
            if ((int)ds.Tables[0].Rows[0][0] > 0)
            {
                ret = true;
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 检查某个供应商分组是否处于繁忙状态。
        /// 
        /// (1)检查base_Supplier是否可以找到
        /// 
        /// </summary>
        /// <param name="supplierGroupID">供应商分组ID</param>
        /// <returns>如果繁忙则返回true，否则返回false</returns>
        public static bool IsSupplierGroupBusy(int supplierGroupID)
        {
            bool ret = false;

            // Only base_Supplier rows with this SupplierGroupID count; documents are not
            // consulted.
            IXDEBEX.BLL.base_Supplier supplier = new IXDEBEX.BLL.base_Supplier();
            if (supplier.GetRecordCount("SupplierGroupID=" + supplierGroupID) > 0)
            {
                ret = true;
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 检查某个供应商记录是否处于繁忙状态。
        /// 
        /// (1)检查Buy表，是否可以找到引用的供应商,如能则判断为不能删除，则不允许删除，否则允许删除
        /// (2)检查Pay表，是否可以找到引用的供应商,如能则判断为不能删除，则不允许删除，否则允许删除
        /// 
        /// </summary>
        /// <param name="supplierID">供应商ID</param>
        /// <returns>如果繁忙则返回true，否则返回false</returns>
        public static bool IsSupplierBusy(int supplierID)
        {
            bool ret = false;

            // Suppliers are referenced by purchase documents and by payments, and either one makes
            // the supplier busy.
            IXDEBEX.BLL.Buy buy = new IXDEBEX.BLL.Buy();
            if (buy.GetRecordCount("SupplierID=" + supplierID) > 0)
            {
                ret = true;
                return ret;
            }
            IXDEBEX.BLL.Pay pay = new IXDEBEX.BLL.Pay();
            if (pay.GetRecordCount("SupplierID=" + supplierID) > 0)
            {
                ret = true;
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 检查某个客户分组是否处于繁忙状态。
        /// 
        /// (1)检查base_Customer表，是否可以找到
        /// 
        /// </summary>
        /// <param name="customerGroupID">客户分组ID</param>
        /// <returns>如果繁忙则返回true，否则返回false</returns>
        public static bool IsCustomerGroupBusy(int customerGroupID)
        {
            bool ret = false;

            // Only base_Customer rows with this CustomerGroupID count.
            IXDEBEX.BLL.base_Customer customer = new IXDEBEX.BLL.base_Customer();
            if (customer.GetRecordCount("CustomerGroupID=" + customerGroupID) > 0)
            {
                ret = true;
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// 检查某个客户记录是否处于繁忙状态.
        /// 
        /// (1)检查Sell表，是否可以找到引用的客户,如能则判断为不能删除，则不允许删除，否则允许删除
        /// (2)检查Recv表，是否可以找到引用的客户,如能则判断为不能删除，则不允许删除，否则允许删除
        /// 
        /// </summary>
        /// <param name="customerID">客户ID</param>
        /// <returns>如果繁忙则返回true，否则返回false</returns>
        public static bool IsCustomerBusy(int customerID)
        {
            bool ret = false;

            // Customers are referenced by sales documents and by receipts, and either one makes
            // the customer busy.
            IXDEBEX.BLL.Sell sell = new IXDEBEX.BLL.Sell();
            if (sell.GetRecordCount("CustomerID=" + customerID) > 0)
            {
                ret = true;
                return ret;
            }

            IXDEBEX.BLL.Recv recv = new IXDEBEX.BLL.Recv();
            if (recv.GetRecordCount("CustomerID=" + customerID) > 0)
            {
                ret = true;
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// 检查某个职员分组是否处于繁忙状态。
        /// 
        /// (1)检查职员分组记录，是否可以找到引用的职员,如能则判断为不能删除，则不允许删除，否则允许删除
        /// 
        /// </summary>
        /// <param name="employeeGroupID">职员分组ID</param>
        /// <returns>如果忙碌则返回true，否则返回false</returns>
        public static bool IsEmployeeGroupBusy(int employeeGroupID)
        {
            bool ret = false;

            // The group ID is matched against the DeptID column of base_Employee.
            IXDEBEX.BLL.base_Employee employee = new IXDEBEX.BLL.base_Employee();
            if (employee.GetRecordCount("DeptID=" + employeeGroupID) > 0)
            {
                ret = true;
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// 检查某个职员记录是否处于繁忙状态。
        /// 
        /// (1)检查Buy表，是否可以找到引用的职员,如能则判断为不能删除，则不允许删除，否则允许删除
        /// (2)检查Sell表，是否可以找到引用的职员,如能则判断为不能删除，则不允许删除，否则允许删除
        /// (3)检查TransOther表，是否可以找到引用的职员,如能则判断为不能删除，则不允许删除，否则允许删除
        /// (4)检查Recv表，是否可以找到引用的职员,如能则判断为不能删除，则不允许删除，否则允许删除
        /// (5)检查Pay表，是否可以找到引用的职员,如能则判断为不能删除，则不允许删除，否则允许删除
        /// (6)检查PayRecvOther表，是否可以找到引用的职员,如能则判断为不能删除，则不允许删除，否则允许删除
        /// 
        /// </summary>
        /// <param name="employeeID">职员ID</param>
        /// <returns>如果繁忙则返回true，否则返回false</returns>
        public static bool IsEmployeeBusy(int employeeID)
        {
            bool ret = false;
            // Checks the six document tables in turn: Buy, Sell, TransOther, Recv, Pay and
            // PayRecvOther. Any one match ends the search.
            IXDEBEX.BLL.Buy buy = new IXDEBEX.BLL.Buy();
            if (buy.GetRecordCount("EmployeeID=" + employeeID) > 0)
            {
                ret = true;
                return ret;
            }

            IXDEBEX.BLL.Sell sell = new IXDEBEX.BLL.Sell();
            if (sell.GetRecordCount("EmployeeID=" + employeeID) > 0)
            {
                ret = true;
                return ret;
            }

            IXDEBEX.BLL.TransOther transOther = new IXDEBEX.BLL.TransOther();
            if (transOther.GetRecordCount("EmployeeID=" + employeeID) > 0)
            {
                ret = true;
                return ret;
            }

            IXDEBEX.BLL.Recv recv = new IXDEBEX.BLL.Recv();
            if (recv.GetRecordCount("EmployeeID=" + employeeID) > 0)
            {
                ret = true;
                return ret;
            }

            IXDEBEX.BLL.Pay pay = new IXDEBEX.BLL.Pay();
            if (pay.GetRecordCount("EmployeeID=" + employeeID) > 0)
            {
                ret = true;
                return ret;
            }

            IXDEBEX.BLL.PayRecvOther payRecvOther = new IXDEBEX.BLL.PayRecvOther();
            if (payRecvOther.GetRecordCount("EmployeeID=" + employeeID) > 0)
            {
                ret = true;
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// 检查某个结算方式记录是否处于繁忙状态。
        /// 
        /// (1)检查Pay表，是否可以找到引用的结算方式,如能则判断为不能删除，则不允许删除，否则允许删除
        /// (2)检查Recv表，是否可以找到引用的结算方式,如能则判断为不能删除，则不允许删除，否则允许删除
        /// (3)检查PayRecvOther表，是否可以找到引用的结算方式,如能则判断为不能删除，则不允许删除，否则允许删除
        /// 
        /// </summary>
        /// <param name="payMethodID">结算方式ID</param>
        /// <returns>如果繁忙则返回true，否则返回false</returns>
        public static bool IsPayMethodBusy(int payMethodID)
        {
            bool ret = false;
            // A payment method is busy once any payment, receipt or other income or expense row
            // uses it.
            IXDEBEX.BLL.Pay pay = new IXDEBEX.BLL.Pay();
            if (pay.GetRecordCount("PayMethodID=" + payMethodID) > 0)
            {
                ret = true;
                return ret;
            }
            IXDEBEX.BLL.Recv recv = new IXDEBEX.BLL.Recv();
            if (recv.GetRecordCount("PayMethodID=" + payMethodID) > 0)
            {
                ret = true;
                return ret;
            }
            IXDEBEX.BLL.PayRecvOther payRecvOther = new IXDEBEX.BLL.PayRecvOther();
            if (payRecvOther.GetRecordCount("PayMethodID=" + payMethodID) > 0)
            {
                ret = true;
                return ret;
            }
            return ret;
        }

        #endregion

        #region 对业务的检查

        /// <summary>
        /// 检查某个进货入库记录是否处于繁忙状态。
        /// 
        /// (1)检查Pay表，是否可以找到引用的BuyID,若能，则说明为繁忙状态。则判断为不能删除，不允许删除
        /// </summary>
        /// <param name="buyID">进货入库ID</param>
        /// <returns>如果繁忙则返回true，否则返回false</returns>
        public static bool IsBuyBusy(int buyID)
        {
            bool ret = false;
            // A purchase is busy once any Pay row carries its BuyID.
            IXDEBEX.BLL.Pay pay = new IXDEBEX.BLL.Pay();
            if (pay.GetRecordCount("BuyID=" + buyID) > 0)
            {
                ret = true;
                return ret;
            }
            return ret;
        }
        /// <summary>
        /// 检查某个销售入库记录是否处于繁忙状态。
        /// 
        /// (1)检查Recv表有没引用这个销售入库单
        /// 
        /// </summary>
        /// <param name="sellID">销售入库ID</param>
        /// <returns>如果繁忙则返回true，否则返回false</returns>
        public static bool IsSellBusy(int sellID)
        {
            bool ret = false;
            // A sale is busy once any Recv row carries its SellID.
            IXDEBEX.BLL.Recv recv = new IXDEBEX.BLL.Recv();
            if (recv.GetRecordCount("SellID=" + sellID) > 0)
            {
                ret = true;
                return ret;
            }
            return ret;
        }

        #endregion

        #region 对用户的检查
        /// <summary>
        /// 检查某用户是否正在使用（如果使用了任意一个业务模块，则判断为繁忙）
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns>如果繁忙则返回true，否则返回false</returns>
        public static bool IsUserBusy(int userID)
        {
            bool ret = false;
            // Matches CreateUserID, the user who created the document, across the six document
            // tables. The sys_User row itself is not read.
            IXDEBEX.BLL.Buy buy = new IXDEBEX.BLL.Buy();
            if (buy.GetRecordCount("CreateUserID=" + userID) > 0)
            {
                ret = true;
                return ret;
            }
            IXDEBEX.BLL.Sell sell = new IXDEBEX.BLL.Sell();
            if (sell.GetRecordCount("CreateUserID=" + userID) > 0)
            {
                ret = true;
                return ret;
            }

            IXDEBEX.BLL.TransOther transOther = new IXDEBEX.BLL.TransOther();
            if (transOther.GetRecordCount("CreateUserID=" + userID) > 0)
            {
                ret = true;
                return ret;
            }

            IXDEBEX.BLL.Recv recv = new IXDEBEX.BLL.Recv();
            if (recv.GetRecordCount("CreateUserID=" + userID) > 0)
            {
                ret = true;
                return ret;
            }
            IXDEBEX.BLL.Pay pay = new IXDEBEX.BLL.Pay();
            if (pay.GetRecordCount("CreateUserID=" + userID) > 0)
            {
                ret = true;
                return ret;
            }

            IXDEBEX.BLL.PayRecvOther payRecvOther = new IXDEBEX.BLL.PayRecvOther();
            if (payRecvOther.GetRecordCount("CreateUserID=" + userID) > 0)
            {
                ret = true;
                return ret;
            }
            return ret;
        }

        #endregion
        #region 业务单号生成

        /// <summary>
        /// 获取某种单据的单号
        /// </summary>
        /// <param name="typeID">Buy,Sell,TransOther,Recv,Pay,PayRecvOther几种单据的TypeID值</param>
        /// <returns>业务单号</returns>
        public static string GetTransNO(int typeID)
        {
            string strRet = "";
            string strSQL;

            // The date comes from the database server's clock, so every client numbers against the
            // same day rather than against its own local clock.
            strSQL = "select getdate() as date";
            DataSet ds = DbHelperSQL.Query(strSQL);
            DateTime dt = DateTime.Parse(ds.Tables[0].Rows[0][0].ToString());

            // TransactionType holds the per-type state: the prefix code, the counter and the time
            // of the last reset. A typeID with no row makes Rows[0] throw, and a NULL Seq makes
            // the int unboxing throw.
            strSQL = "select TransTypeCode,Seq,UpdateTime from TransactionType where TransTypeID=" + typeID;
            ds = DbHelperSQL.Query(strSQL);
            string transTypeCode = ds.Tables[0].Rows[0]["TransTypeCode"].ToString();
            int seq = (int)ds.Tables[0].Rows[0]["Seq"];
            // A NULL UpdateTime becomes an empty string and leaves dtLst at MinValue. That is more
            // than a day before any server date, so it forces the reset branch.
            DateTime dtLst = DateTime.MinValue;
            if (ds.Tables[0].Rows[0]["UpdateTime"].ToString() != "")
            {
                dtLst = DateTime.Parse(ds.Tables[0].Rows[0]["UpdateTime"].ToString());
            }

            // Both sides are cut to the date, so only calendar days count: a stamp from late
            // yesterday evening resets on the first call today. A stamp dated after the server
            // date gives a negative difference and takes the else branch.
            if (dt.Date.Subtract(dtLst.Date).TotalDays >= 1)
            {
                // Sets the stored counter to 0 and stamps the current server time, while this
                // number itself uses sequence 1.
                strSQL = "update TransactionType set seq=0,UpdateTime=getdate() where TransTypeID=" + typeID;
                DbHelperSQL.ExecuteSql(strSQL);
                seq = 1;
            }
            else
            {
                // Otherwise the number uses the stored counter plus one, so a stored Seq of 26
                // gives sequence 27.
                seq++;

            }

            string strClientID = "";
            // Client IDs up to 99 are padded to two digits, and larger ones keep all their digits.
            // The total length of the number therefore varies with the client ID.
            if (ClientID <= 99)
            {
                strClientID = ClientID.ToString("d2");
            }
            else
            {
                strClientID = ClientID.ToString();
            }

            string strSeq = "";
            // Sequences up to 9999 are padded to four digits, and larger ones keep their full
            // width: 27 gives "0027" and 12345 stays "12345".
            if (seq <= 9999)
            {
                strSeq = seq.ToString("d4");
            }
            else
            {
                strSeq = seq.ToString();
            }
            // The layout is code, then yyMMdd of the server date, then client ID, then sequence.
            // With ClientID 3 and sequence 27, the part after the code reads six date digits
            // followed by "03" and "0027".
            strRet = transTypeCode + dt.Date.ToString("yyMMdd") + strClientID + strSeq;

            return strRet;
        }
        #endregion
    }
}
