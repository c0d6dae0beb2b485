-- The FTP search database. Plain T-SQL that SQLite runs too. LoginIP and Files are filled by the
-- crawler, which is not part of this code; RegHostTemp takes the hosts that users register.

create table LoginIP (
    IPID int primary key,
    IPAddress nvarchar(15),
    IPPort int,
    IPUserName nvarchar(50),
    IPPassWord nvarchar(50)
);

-- FileTypeID: 0 folder, 1 video, 2 picture, 3 music, -1 other. FilePath is the folder that holds the
-- file, ending in '/'.
create table Files (
    FileID int primary key,
    IPID int,
    FileName nvarchar(255),
    FilePath nvarchar(1000),
    FileSize bigint,
    FileTypeID int
);

create view FilesView as select IPID, FileName, FilePath, FileSize, FileTypeID from Files;

create table RegHostTemp (
    IPAddress nvarchar(15),
    IPPort int,
    UserName nvarchar(50),
    PassWord nvarchar(50)
);

create table GetedFTPUserPassword (
    IPAddress nvarchar(15),
    IPPort int,
    UserName nvarchar(50),
    PassWord nvarchar(50)
);

-- The word dictionary that KeyWord cuts keywords with, one word a row.
create table WordDictionary (
    Word nvarchar(50) primary key
);
insert into WordDictionary (Word) values ('电影'), ('电视'), ('电视剧'), ('动画'), ('动漫'), ('音乐'), ('歌曲'), ('图片'),
    ('照片'), ('壁纸'), ('软件'), ('游戏'), ('文档'), ('资料'), ('教程'), ('视频'), ('高清'), ('下载'), ('中国'),
    ('世界'), ('系统'), ('学习'), ('英语'), ('课件'), ('考试'), ('小说'), ('新闻'), ('体育'), ('足球'), ('篮球'),
    ('经典'), ('合集'), ('全集'), ('工具'), ('源码'), ('数据库'), ('网络'), ('安装'), ('光盘'), ('镜像');
