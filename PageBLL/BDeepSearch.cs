/*
 * Reads from SQL Server each IP address that has at least one matching row in Files, joined on
 * IPID, and returns them as a DataTable sorted in descending order. The connection is opened and
 * closed within the call.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;

namespace PageBLL
{
    public class BDeepSearch
    {
        public BDeepSearch()
        { 
        }

        public DataTable GetFromDB() {
            string connectionString = GobalData.GetConnectionString();
            SqlConnection con = new SqlConnection(connectionString);
            // The WHERE clause works as an inner join, and DISTINCT collapses an address linked to
            // several files into one row.
            string strcom = "select distinct(IPAddress) from LoginIP,Files "
                + "where LoginIP.IPID = Files.IPID order by IPAddress desc";
            DataTable dt = new DataTable();
            try
            {
                con.Open();

                SqlDataAdapter da = new SqlDataAdapter(strcom, con);

                da.Fill(dt);

                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally {
                // Runs whether Fill succeeds or throws, so the connection is closed on both paths.
                con.Close();
            }

        }
    }
}
