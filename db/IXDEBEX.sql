-- The purchase-sales-stock database: the tables that BLLWork reads, with the columns of their
-- IXDEBEX.Model classes, and the rows that a new installation needs. Plain T-SQL that SQLite runs too.

create table TransactionType (
    TransTypeID int primary key,
    TransTypeCode nvarchar(50),
    TransTypeName nvarchar(50),
    CountType int,
    Seq int,
    UpdateTime datetime,
    Remarks nvarchar(200)
);
create table sys_User (
    UserID int primary key,
    UserNO nvarchar(50),
    UserName nvarchar(50),
    UserType nvarchar(50),
    Pwd nvarchar(50),
    RealName nvarchar(50),
    NickName nvarchar(50),
    Sex nvarchar(50),
    Birthday datetime,
    Tel nvarchar(50),
    Mobile nvarchar(50),
    Email nvarchar(50),
    DeptID int,
    UserACL nvarchar(1000),
    RoleID int,
    IDCard nvarchar(50),
    Disabled bit,
    Remarks nvarchar(200)
);
create table Buy (
    BuyID int primary key,
    BuyNO nvarchar(50),
    TransTypeID int,
    BuyTime datetime,
    SupplierID int,
    BuyAmount decimal(18,2),
    PayAmount decimal(18,2),
    LeftAmount decimal(18,2),
    Discount decimal(18,2),
    CreateUserID int,
    CreateTime datetime,
    WarehouseID int,
    EmployeeID int,
    State nvarchar(50),
    Remarks nvarchar(200)
);
create table BuyDetail (
    BuyDetID int primary key,
    BuyID int,
    GoodsID int,
    BuyPrice decimal(18,2),
    BuyCount decimal(18,2),
    BuyAmount decimal(18,2),
    BuyDetTime datetime,
    Remarks nvarchar(200)
);
create table Sell (
    SellID int primary key,
    SellNO nvarchar(50),
    TransTypeID int,
    SellTime datetime,
    CustomerID int,
    SellAmount decimal(18,2),
    RecvAmount decimal(18,2),
    LeftAmount decimal(18,2),
    Discount decimal(18,2),
    CreateUserID int,
    CreateTime datetime,
    WarehouseID int,
    EmployeeID int,
    State nvarchar(50),
    Remarks nvarchar(200)
);
create table SellDetail (
    SellDetID int primary key,
    SellID int,
    GoodsID int,
    SellPrice decimal(18,2),
    SellCount decimal(18,2),
    SellAmount decimal(18,2),
    SellDetTime datetime,
    Remarks nvarchar(200)
);
create table TransOther (
    TransID int primary key,
    TransNO nvarchar(50),
    TransTypeID int,
    TransTime datetime,
    Amount decimal(18,2),
    TotalCount decimal(18,2),
    CreateUserID int,
    CreateTime datetime,
    WarehouseID int,
    EmployeeID int,
    Remarks nvarchar(200)
);
create table TransOtherDetail (
    DetID int primary key,
    TransID int,
    GoodsID int,
    Price decimal(18,2),
    Count decimal(18,2),
    Amount decimal(18,2),
    DetTime datetime,
    Remarks nvarchar(200)
);
create table Pay (
    PayID int primary key,
    PayNO nvarchar(50),
    SupplierID int,
    BuyID int,
    PayTime datetime,
    PayMethodID int,
    BuyAmount decimal(18,2),
    PayAmount decimal(18,2),
    LeftAmount decimal(18,2),
    ThisAmount decimal(18,2),
    Discount decimal(18,2),
    CreateUserID int,
    CreateTime datetime,
    EmployeeID int,
    Remarks nvarchar(200)
);
create table Recv (
    RecvID int primary key,
    RecvNO nvarchar(50),
    CustomerID int,
    SellID int,
    RecvTime datetime,
    PayMethodID int,
    SellAmount decimal(18,2),
    RecvAmount decimal(18,2),
    LeftAmount decimal(18,2),
    ThisAmount decimal(18,2),
    Discount decimal(18,2),
    CreateUserID int,
    CreateTime datetime,
    EmployeeID int,
    Remarks nvarchar(200)
);
create table PayRecvOther (
    PayRecvID int primary key,
    PayRecvNO nvarchar(50),
    PayRecvName nvarchar(50),
    Type nvarchar(50),
    PayRecvTime datetime,
    Debit decimal(18,2),
    Lender decimal(18,2),
    PayMethodID int,
    CreateUserID int,
    CreateTime datetime,
    WarehouseID int,
    EmployeeID int,
    Remarks nvarchar(200)
);
create table base_Goods (
    GoodsID int primary key,
    GoodsGroupID int,
    GoodsCode nvarchar(50),
    GoodsName nvarchar(50),
    PinYin nvarchar(50),
    Spec nvarchar(50),
    Unit nvarchar(50),
    DefaultBuyPrice decimal(18,2),
    DefaultSellPrice decimal(18,2),
    MinSellPrice decimal(18,2),
    LastBuyPrice decimal(18,2),
    StorageUp decimal(18,2),
    StorageDown decimal(18,2),
    InitialCount decimal(18,2),
    InitialCalPrice decimal(18,2),
    StorageCount decimal(18,2),
    CalculatePrice decimal(18,2),
    BarCode nvarchar(50),
    LastBuyTime datetime,
    LastSellTime datetime,
    Disabled bit,
    Remarks nvarchar(200)
);
create table base_Supplier (
    SupplierID int primary key,
    SupplierGroupID int,
    SupplierName nvarchar(50),
    PinYin nvarchar(50),
    Fax nvarchar(50),
    ConnectMan nvarchar(50),
    Tel nvarchar(50),
    Mobile nvarchar(50),
    Email nvarchar(50),
    Address nvarchar(50),
    HomePage nvarchar(50),
    Bank nvarchar(50),
    BankName nvarchar(50),
    BankAccount nvarchar(50),
    Remarks nvarchar(200)
);
create table base_Customer (
    CustomerID int primary key,
    CustomerGroupID int,
    CustomerName nvarchar(50),
    PinYin nvarchar(50),
    Fax nvarchar(50),
    ConnectMan nvarchar(50),
    Tel nvarchar(50),
    Mobile nvarchar(50),
    Email nvarchar(50),
    Address nvarchar(50),
    CompanyAddress nvarchar(50),
    ConsumeCount decimal(18,2),
    Discount decimal(18,2),
    DefaultSellPrice nvarchar(50),
    Bank nvarchar(50),
    BankName nvarchar(50),
    BankAccount nvarchar(50),
    Remarks nvarchar(200)
);
create table base_Employee (
    EmployeeID int primary key,
    DeptID int,
    EmployeeNO nvarchar(50),
    EmployeeName nvarchar(50),
    PinYin nvarchar(50),
    Sex nvarchar(50),
    JobDate datetime,
    LeaveDate datetime,
    Tel nvarchar(50),
    Mobile nvarchar(50),
    Email nvarchar(50),
    IsLeave nvarchar(50),
    Remarks nvarchar(200)
);

-- One numbering row for each document type: its code, Seq 0 and no UpdateTime.
insert into TransactionType (TransTypeID, TransTypeCode, TransTypeName, Seq) values (1, 'CGRK', '采购入库', 0);
insert into TransactionType (TransTypeID, TransTypeCode, TransTypeName, Seq) values (2, 'CGTH', '采购退货', 0);
insert into TransactionType (TransTypeID, TransTypeCode, TransTypeName, Seq) values (3, 'XSCK', '销售出库', 0);
insert into TransactionType (TransTypeID, TransTypeCode, TransTypeName, Seq) values (4, 'XSTH', '销售退货', 0);
insert into TransactionType (TransTypeID, TransTypeCode, TransTypeName, Seq) values (5, 'QTKC', '其他库存变动', 0);
insert into TransactionType (TransTypeID, TransTypeCode, TransTypeName, Seq) values (6, 'SK', '收款单', 0);
insert into TransactionType (TransTypeID, TransTypeCode, TransTypeName, Seq) values (7, 'FK', '付款单', 0);
insert into TransactionType (TransTypeID, TransTypeCode, TransTypeName, Seq) values (8, 'QTSZ', '其他收入支出', 0);

-- The administrator, who holds every module.
insert into sys_User (UserID, UserNO, UserName, Pwd, UserACL, Disabled) values (1, '0001', 'admin', '', '', 0);
