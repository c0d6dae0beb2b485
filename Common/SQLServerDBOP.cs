/*
 * Lists SQL Server instances and databases through the SQLDMO COM objects, and backs up or
 * restores a database by running T-SQL through SQLServer.DbHelperSQL.ExecuteSql. The server name,
 * user and password set on an instance are used only by GetDatabaseList, since this class does not
 * set the helper's connection. Each backup or restore raises its progress event twice: at 0 before
 * the statement runs and at 100 after it returns. Errors are rethrown as a plain Exception
 * carrying the original message.
 */
using System;
using System.Collections.Generic;
using SQLDMO;

namespace Common
{
    /// <summary>
    /// SQL Server操作类
    /// </summary>
    public class SQLServerDBOP
    {
        private string serverName = "";
        /// <summary>
        /// 【设置/获取】服务器名
        /// </summary>
        public string ServerName
        {
            get { return serverName; }
            set { serverName = value; }
        }

        private string user = "";
        /// <summary>
        /// 【设置/获取】用户名（SQL Server用户名）
        /// </summary>
        public string UserName
        {
            get { return user; }
            set { user = value; }
        }

        private string pwd = "";
        /// <summary>
        /// 【设置/获取】密码（SQL Server密码）
        /// </summary>
        public string Password
        {
            get { return pwd; }
            set { pwd = value; }
        }

        #region 进度条事件
        /// <summary>
        /// 备份进度条事件
        /// </summary>
        public event EventHandler<BackupRestoreEventArgs> BackupStepEvent;
        /// <summary>
        ///还原进度条事件
        /// </summary>
        public event EventHandler<BackupRestoreEventArgs> RestoreStepEvent;
        /// <summary>
        ///备份事件
        /// </summary>
        /// <param name="e"></param>
        private void OnBackupStepEvent(BackupRestoreEventArgs e)
        {
            // With no subscribers the event is null, and nothing is raised.
            if (BackupStepEvent != null)
            {
                BackupStepEvent(this, e);
            }
        }
        /// <summary>
        /// 还原事件
        /// </summary>
        /// <param name="e"></param>
        private void OnRestoreStepEvent(BackupRestoreEventArgs e)
        {
            if (RestoreStepEvent != null)
            {
                RestoreStepEvent(this, e);
            }
        }
        #endregion

        /// <summary>
        /// 获取网络服务器列表
        /// </summary>
        /// <returns></returns>
        public static List<string> GetServerList()
        {
            List<string> serviceList = new List<string>();
            // Created before the try so that finally can always call Quit on it.
            Application appsql = new ApplicationClass();
            try
            {
                // --- sql browser 必须打开。
                NameList list = appsql.ListAvailableSQLServers();
                // The SQLDMO name list is indexed from 1, so the loop runs from 1 through Count
                // inclusive.
                for (int i = 1; i <= list.Count; i++)
                {
                    serviceList.Add(list.Item(i));
                }
            }
            catch (Exception err)
            {
                // Rethrown as a new plain Exception carrying only the message, so the original
                // type and stack trace are not kept.
                throw new Exception(err.Message);
            }
            finally
            {
                appsql.Quit();
            }
            return serviceList;
        }
        /// <summary>
        /// 获取数据库列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetDatabaseList()
        {
            List<string> dbList=new List<string>();
            Application appsql = new ApplicationClass();
            // Both COM objects exist before the try, so finally can disconnect and quit whichever
            // way the try ends.
            SQLDMO.SQLServer server = new SQLServerClass();
            try
            {
                // ---用户名和密码区分大小写。
                // --必须，否则以下循环Databases为空。
                server.Connect(serverName, user, pwd);
                foreach (Database db in server.Databases)
                {
                    // Databases with a null name are left out of the list.
                    if (db.Name != null)
                    {
                        dbList.Add(db.Name);
                    }
                }
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                server.DisConnect();
                appsql.Quit();
            }
            return dbList;
        }

        /// <summary>
        /// 备份数据库
        /// </summary>
        /// <param name="databaseName">数据库名</param>
        /// <param name="fileName">文件名</param>
        /// <returns></returns>
        public bool BackupDBSQL(string databaseName, string fileName)
        {
            bool result = false;
            try
            {
                // Null or empty arguments are refused before any SQL is built, and the thrown
                // message reaches the caller through the catch below.
                if (databaseName == null || databaseName == "")
                {
                    throw new Exception("数据库名不能为空！");
                }
                if (fileName == null || fileName == "")
                {
                    throw new Exception("备份文件路径不能为空！");
                }

                string sSql;
                // The database name is bracket-quoted and the path has its quotes doubled before
                // concatenation. "with init" makes the backup overwrite earlier backup sets in the
                // file rather than append to them.
                sSql = "use master;backup database " + QuoteName(databaseName) + " to disk='" + QuoteLiteral(fileName) + "' with init";
                
                // Progress is reported only at the start and the end, because the single
                // ExecuteSql call gives no intermediate steps.
                BackupStep("开始备份", 0);
                SQLServer.DbHelperSQL.ExecuteSql(sSql);
                BackupStep("备份完成", 100);
                result = true;
            }
            catch (Exception err)
            {
                result = false;
                // The event at 100 is not raised when ExecuteSql throws, and the failure reaches
                // the caller as an exception rather than as a false return.
                throw new Exception(err.Message);
            }
            return result;
        }

        /// <summary>
        /// 还原数据库
        /// </summary>
        /// <param name="databaseName">数据库名</param>
        /// <param name="fileName">文件名</param>
        /// <returns></returns>
        public bool RestoreDBSQL(string databaseName, string fileName)
        {
            bool result = false;
            try
            {
                if (databaseName == null || databaseName == "")
                {
                    throw new Exception("数据库名不能为空！");
                }
                if (fileName == null || fileName == "")
                {
                    throw new Exception("备份文件路径不能为空！");
                }

                // Quoted once and reused in all three statements.
                string dbName = QuoteName(databaseName);
                string sSql;
                // The order matters: the database is taken offline with immediate rollback so
                // other sessions let go of it, restored with replace over the existing database,
                // and then brought back online.
                sSql = "use master;alter database " + dbName + " set offline with rollback immediate;" + "restore database " + dbName + " from disk='" + QuoteLiteral(fileName) + "' with replace;" + "alter database " + dbName + " set online";
                RestoreStep("开始还原", 0);
                SQLServer.DbHelperSQL.ExecuteSql(sSql);
                RestoreStep("还原完成", 100);

                result = true;
            }
            catch (Exception err)
            {
                result = false;
                throw new Exception(err.Message);
            }
            return result;
        }

        /// <summary>
        /// 将数据库名转为SQL标识符
        /// </summary>
        private static string QuoteName(string name)
        {
            // Closing brackets inside the name are doubled so the name stays one identifier, so
            // my]db becomes [my]]db].
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            // Single quotes are doubled for use inside a quoted literal, so a'b.bak becomes
            // a''b.bak.
            return value.Replace("'", "''");
        }

        /// <summary>
        ///备份进度条事件Step
        /// </summary>
        /// <param name="message"></param>
        /// <param name="percent"></param>
        private void BackupStep(string message, int percent)
        {
            OnBackupStepEvent(new BackupRestoreEventArgs(message, percent));
        }
        /// <summary>
        /// 还原进度条事件Step
        /// </summary>
        /// <param name="message"></param>
        /// <param name="percent"></param>
        private void RestoreStep(string message, int percent)
        {
            OnRestoreStepEvent(new BackupRestoreEventArgs(message, percent));
        }
    }

    /// <summary>
    /// 【备份/还原事件】进度数据
    /// </summary>
    public class BackupRestoreEventArgs : EventArgs
    {
        private string message = "";
        private int percent;

        /// <summary>
        /// Carries the step text and a percent. The calls in SQLServerDBOP pass only 0 or 100.
        /// </summary>
        public BackupRestoreEventArgs(string message, int percent)
        {
            this.message = message;
            this.percent = percent;
        }

        public string Message
        {
            get { return message; }
        }

        public int Percent
        {
            get { return percent; }
        }
    }
}
