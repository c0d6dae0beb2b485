/*
 * Validates and records FTP host registrations. IsCorrect checks the address format and octet
 * range, port range, and that user name and password are not empty, with no database access.
 * IsExist looks for a row with the same address, port, user name and password in the known-hosts
 * table and then in the pending table. InsertToTemp adds the registration to the pending table.
 * All queries bind the four values as parameters through AddHostParameters.
 */
using System;
using System.Data.SqlClient;
using IDAL;
using DataModel;
using System.Text.RegularExpressions;

public class RegHostD : IRegHost
{
    #region Regs
    bool IRegHost.IsExist(DRegHost regHost)
    {
        //检查已经获得到的IP地址表
        conn.Open();
        try
        {
            // The pending table is only queried when the first table has no match.
            if (CheckGetedFTPTable(regHost) || CheckRegHostTemp(regHost))
                return true;
            return false;
        }
        finally
        {
            conn.Close();
        }
    }

    /// <summary>
    /// Stops at the first failing check.
    /// </summary>
    bool IRegHost.IsCorrect(DRegHost regHost)
    {
        //检查IP
        if (CheckIP(regHost.IPAddress) == false)
        {
            return false;
        }

        //检查端口
        if (CheckPort(regHost.Port) == false)
        {
            return false;
        }

        //检查用户名
        if (CheckUserName(regHost.UserName) == false)
        {
            return false;
        }

        //检查密码
        if (CheckPassword(regHost.PassWord) == false)
        {
            return false;
        }

        return true;
    }
    void IRegHost.InsertToTemp(DRegHost regHost)
    {
        string RegSql = "INSERT INTO REGHOSTTEMP(IPADDRESS,IPPORT,USERNAME,PASSWORD) VALUES(@IPAddress,@Port,@UserName,@PassWord)";
        SqlCommand cmm = new SqlCommand(RegSql, conn);
        AddHostParameters(cmm, regHost);
        conn.Open();
        try
        {
            cmm.ExecuteNonQuery();
        }
        finally
        {
            conn.Close();
        }
    }
    #region 私有逻辑
    private bool CheckIP(string strIP)
    {
        // The pattern is not anchored, so 1.2.3.4.5 passes it but splits into five parts and
        // fails; a part such as 4x makes Convert throw, which also fails.
        Regex operation = new Regex(@"\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}");

        if (operation.IsMatch(strIP) == false)
        {
            return false;
        }

        string[] strTemp = strIP.Split(new char[] { '.' });

        if (strTemp.Length != 4 || strIP == "")
        {
            return false;
        }
        try
        {
            foreach (string part in strTemp)
                if (Convert.ToInt32(part) < 0
                    || Convert.ToInt32(part) > 255 || part == null)
                    return false;
        }
        catch
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Accepts 0 to 65535 inclusive.
    /// </summary>
    private bool CheckPort(int port)
    {
        if (port >= 0 && port <= 65535)
            return true;

        return false;
    }

    /// <summary>
    /// Only the empty string is rejected; null passes and is later bound as "" by
    /// AddHostParameters.
    /// </summary>
    private bool CheckUserName(string userName)
    {
        if (userName != "")
            return true;
        return false;
    }

    private bool CheckPassword(string password)
    {
        if (password != "")
            return true;
        return false;
    }

    private bool CheckGetedFTPTable(DRegHost regHost)
    {
        string cmdstr = "SELECT count(*) FROM GetedFTPUserPassword WHERE IPAddress=@IPAddress"
            + " AND IPPORT=@Port AND USERNAME=@UserName AND PASSWORD=@PassWord";
        SqlCommand cmm = new SqlCommand(cmdstr, conn);
        AddHostParameters(cmm, regHost);
        if (Convert.ToInt32(cmm.ExecuteScalar()) >= 1)
            return true;
        return false;
    }

    private bool CheckRegHostTemp(DRegHost regHost)
    {
        string cmdstr = "SELECT count(*) FROM RegHostTemp WHERE IPAddress=@IPAddress"
            + " AND IPPORT=@Port AND USERNAME=@UserName AND PASSWORD=@PassWord";
        SqlCommand cmm = new SqlCommand(cmdstr, conn);
        AddHostParameters(cmm, regHost);
        if (Convert.ToInt32(cmm.ExecuteScalar()) >= 1)
            return true;
        return false;
    }

    /// <summary>
    /// Null strings are bound as empty strings.
    /// </summary>
    private void AddHostParameters(SqlCommand cmm, DRegHost regHost)
    {
        cmm.Parameters.AddWithValue("@IPAddress", regHost.IPAddress ?? "");
        cmm.Parameters.AddWithValue("@Port", regHost.Port);
        cmm.Parameters.AddWithValue("@UserName", regHost.UserName ?? "");
        cmm.Parameters.AddWithValue("@PassWord", regHost.PassWord ?? "");
    }
    #endregion

    /// <summary>
    /// Shared by every query on this instance; IsExist and InsertToTemp each open it and close it
    /// again, so it goes back to the pool whichever way they end.
    /// </summary>
    SqlConnection conn = new SqlConnection(GobalData.GetConnectionString());
    public RegHostD()
    {
    }
    #endregion
}
