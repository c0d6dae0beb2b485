using System;
using BLLWork;
using Common.SQLServer;
using Xunit;

namespace Tests
{
    /// <summary>Busy checks before a delete, and document numbers.</summary>
    public class TransOPTests
    {
        static bool loaded;

        public TransOPTests()
        {
            if (loaded)
                return;
            // Each number below is used by one check only; the check's free case is that number plus one.
            DbHelperSQL.ExecuteSql(
                "insert into PayRecvOther (PayRecvID, WarehouseID, EmployeeID, PayMethodID, CreateUserID) values (1, 101, 102, 103, 104);" +
                "insert into base_Goods (GoodsID, GoodsGroupID) values (1, 201);" +
                "insert into TransOther (TransID, WarehouseID) values (1, 301);" +
                "insert into TransOtherDetail (DetID, TransID, GoodsID) values (1, 1, 302);" +
                "insert into base_Supplier (SupplierID, SupplierGroupID) values (1, 401);" +
                "insert into Pay (PayID, SupplierID, BuyID) values (1, 402, 403);" +
                "insert into base_Customer (CustomerID, CustomerGroupID) values (1, 501);" +
                "insert into Recv (RecvID, CustomerID, SellID) values (1, 502, 503);" +
                "insert into base_Employee (EmployeeID, DeptID) values (1, 601);" +
                "insert into Buy (BuyID, WarehouseID) values (1, 701);" +
                "insert into BuyDetail (BuyDetID, BuyID, GoodsID) values (1, 1, 702)");
            loaded = true;
        }

        static void BusyAndFree(Func<int, bool> check, int busy)
        {
            Assert.True(check(busy));
            Assert.False(check(busy + 1));
        }

        [Fact]
        public void EachBusyCheckHasABusyAndAFreeCase()
        {
            BusyAndFree(TransOP.IsWarehouseBusy, 101);
            BusyAndFree(TransOP.IsWarehouseBusy, 701);
            BusyAndFree(TransOP.IsEmployeeBusy, 102);
            BusyAndFree(TransOP.IsPayMethodBusy, 103);
            BusyAndFree(TransOP.IsUserBusy, 104);
            BusyAndFree(TransOP.IsGoodsGroupBusy, 201);
            BusyAndFree(TransOP.IsGoodsBusy, 302);
            BusyAndFree(TransOP.IsSupplierGroupBusy, 401);
            BusyAndFree(TransOP.IsSupplierBusy, 402);
            BusyAndFree(TransOP.IsBuyBusy, 403);
            BusyAndFree(TransOP.IsCustomerGroupBusy, 501);
            BusyAndFree(TransOP.IsCustomerBusy, 502);
            BusyAndFree(TransOP.IsSellBusy, 503);
            BusyAndFree(TransOP.IsEmployeeGroupBusy, 601);
        }

        [Fact]
        public void GoodsBusyInOneWarehouseOnly()
        {
            Assert.True(TransOP.IsGoodsBusy(302, 301));
            Assert.False(TransOP.IsGoodsBusy(302, 701));
            Assert.True(TransOP.IsGoodsBusy(702, 701));
            Assert.False(TransOP.IsGoodsBusy(702, 301));
        }

        [Fact]
        public void TransNOIsCodeDateClientAndSequence()
        {
            TransOP.ClientID = 3;
            string today = DateTime.Now.ToString("yyMMdd");
            DbHelperSQL.ExecuteSql("update TransactionType set Seq=12, UpdateTime=getdate() where TransTypeID=3");
            Assert.Equal("XSCK" + today + "03" + "0013", TransOP.GetTransNO(3));

            // A new day starts the sequence again and stores the day.
            DbHelperSQL.ExecuteSql("update TransactionType set Seq=7, UpdateTime='2001-02-03 10:00:00' where TransTypeID=2");
            Assert.Equal("CGTH" + today + "03" + "0001", TransOP.GetTransNO(2));
            System.Data.DataRow row = DbHelperSQL.Query("select Seq, UpdateTime from TransactionType where TransTypeID=2").Tables[0].Rows[0];
            Assert.Equal(0, row["Seq"]);
            Assert.Equal(DateTime.Today, ((DateTime)row["UpdateTime"]).Date);

            Assert.ThrowsAny<Exception>(() => TransOP.GetTransNO(99));
        }
    }
}
