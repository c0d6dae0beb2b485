/*
 * Runs SQL text against the server named by the appSettings key ConnectionString. ExecuteSql
 * returns how many rows a statement changed, and Query returns a DataSet holding one table named
 * ds. Each call opens and disposes its own connection, so calls share only the static connection
 * string.
 */
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Common.SQLServer
{
    /// <summary>
    /// SQL Server数据访问类。连接串取自应用程序配置文件 appSettings 的 ConnectionString。
    /// </summary>
    public abstract class DbHelperSQL
    {
        public static string connectionString = ConfigurationManager.AppSettings["ConnectionString"];

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(SQLString, connection))
            {
                connection.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                DataSet ds = new DataSet();
                // Fill opens the closed connection itself and closes it again when it is done, so
                // no Open call is needed here.
                new SqlDataAdapter(SQLString, connection).Fill(ds, "ds");
                return ds;
            }
        }
    }
}
