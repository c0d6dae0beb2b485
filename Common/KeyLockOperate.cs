/*
 * Drives a lock or key device on a serial port through functions imported from a native library.
 * It reads and writes lock numbers, key numbers and the device clock, and adds, removes or clears
 * the lock entries stored in a key. Every public helper follows the same order: open the port at
 * 19200,N,8,1, send one fixed or built command string, interpret the reply text, and in finally
 * close the port only when the open succeeded. Numbers travel as four dash-separated decimal
 * parts: writers pad each part to three characters for the command, and readers turn four hex
 * pairs of the reply back into that form. Failures come back as null or false rather than as
 * exceptions, and GetComNumber finds the device by trying the lock read and then the key read on
 * each port in turn.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Common
{
    /// <summary>
    /// 锁具（烧写KEY值和读取锁编号操作）
    /// </summary>
    [System.Security.Permissions.PermissionSet(
SecurityAction.Demand, Name = "FullTrust")]
    public class KeyLockOperate
    {
        #region 外部锁具操作函数

        //关闭串口
        [DllImport("ICXF#.dll", EntryPoint = "wClose")]
        public static extern void wClose();

        //打开串口 wOpen("COM3","19200,N,8,1");
        [DllImport("ICXF#.dll", EntryPoint = "wOpen")]
        public static extern bool wOpen(string StrCOM, string StrCOMPARAM);

        //烧写锁编号、密匙编号或时间
        [DllImport("ICXF#.dll", EntryPoint = "SetKeyLockToCom")]
        public static extern string SetKeyLockToCom(string ComnetPort, int fanmachno, string strCard);

        //读锁具或密匙编号
        [DllImport("ICXF#.dll", EntryPoint = "ReadKeyLockFromCom")]
        public static extern string ReadKeyLockFromCom(string ComnetPort, int fanmachno, string strCard);

        /// <summary>
        /// Unlike the read and set entry points above, this one and NextLoadLoseFromCom below take
        /// only the port and device number, with no command string.
        /// </summary>
        [DllImport("ICXF#.dll", EntryPoint = "NextLoadKeyFromCom")]
        public static extern string NextLoadKeyFromCom(string ComnetPort, int fanmachno);

        //读取锁机时间
        [DllImport("ICXF#.dll", EntryPoint = "ReadDateFromCom")]
        public static extern string ReadDateFromCom(string ComnetPort, int fanmachno);

        [DllImport("ICXF#.dll", EntryPoint = "NextLoadLoseFromCom")]
        public static extern string NextLoadLoseFromCom(string ComnetPort, int fanmachno);

        #endregion


        #region 通用锁具操作函数

        /// <summary>
        /// 获取有效端口的锁具
        /// </summary>
        /// <returns>返回锁具的端口号，如果为空则没有找到任何可用锁具</returns>
        public static string GetComNumber()
        {
            // Stays null unless some port answers, and null is the documented result for no device
            // found.
            string ComName = null;

            try
            {
                string strComNum = "";
                bool Found = false;

                //从COM1到COM16依次查找
                for (int i = 1; i < 17; i++)
                {
                    // Ports are named COM1 through COM16. Each probe opens and closes the port
                    // itself, so a port that fails to open simply yields null and the scan moves
                    // on.
                    strComNum = "COM" + i;
                    //得到锁编号是严格交验过场锁编号的格式，使用此方式可以保证不会读到无用端口
                    if (ReadLockCode(strComNum) != null)
                    {
                        // The first port whose lock read passes the 16-character reply check wins,
                        // and later ports are not tried.
                        ComName = strComNum;
                        Found = true;
                        break;
                    }

                    //读不到锁编号时再尝试读取密匙编号
                    if (ReadKeyCode(strComNum) != null)
                    {
                        // A key device answers the 40-character key read instead, so a port can
                        // match here after failing the lock read.
                        ComName = strComNum;
                        Found = true;
                        break;
                    }
                }

                if (Found == false)
                {
                    ComName = null;
                }
            }
            catch (Exception)
            {
                // Any exception during the scan is reported the same way as no device found.
                ComName = null;
            }

            return ComName;
        }

        /// <summary>
        /// 读锁编号
        /// </summary>
        /// <param name="comNum">锁具插入了指定的端口</param>
        /// <returns>返回锁编号（返回空则读取失败，锁具端口错误或者没有正确插入锁具）</returns>
        public static string ReadLockCode(string comNum)
        {
            //默认为读取失败
            string LockCode = null;

            // Records whether wOpen succeeded, so finally calls wClose only for a port this call
            // opened. wClose takes no port, so it acts on whatever the library currently has open.
            bool status = false;

            try
            {
                //打开锁具的端口波特数为19200
                status = wOpen(comNum, "19200,N,8,1");

                // If the port cannot be opened, nothing is sent and the method returns null.
                if (status == true)
                {
                    //此串用于代表各种功能指令
                    string commandString = "99192.168.1  .1  189.240.178.169671287123d4f6a78";

                    //读取锁具返回值
                    string readValue = ReadKeyLockFromCom(comNum, 1, commandString);

                    //读取的锁编号取前4组2字符的16进制值，锁返回值的正常位数为16位，高于或者低于这个数值，判定为无效
                    if (readValue.Length == 16)
                    {
                        string temp = "";
                        // Only the first eight characters are decoded, each pair read as hex. A
                        // reply beginning 01036253 gives 1-3-98-83, and a pair that is not hex
                        // makes Convert.ToInt32 throw, which the catch turns into null.
                        LockCode = "";

                        //一共4组值
                        for (int i = 0; i < 4; i++)
                        {
                            //分割2个字符
                            temp = readValue.Substring(i * 2, 2);
                            //转换为10进制数据
                            LockCode += Convert.ToInt32(temp, 16).ToString();
                            // The dash goes between parts only, giving the same 1-3-98-83 form
                            // that WriteLockCode accepts.
                            if (i != 3)
                            {
                                //不是最后一位，则加上分割符
                                LockCode += "-";
                            }
                        }
                    }
                    else
                    {
                        // Any other reply length, including an empty reply, means no lock answered
                        // on this port.
                        LockCode = null;
                    }
                }
            }
            catch (Exception)
            {
                // A null reply from the library also ends here, through the Length access.
                LockCode = null;
            }
            finally
            {
                // Closing only after a successful open keeps the library's single open port in
                // step with this call.
                if (status == true)
                    wClose();
            }

            return LockCode;
        }


        /// <summary>
        /// 设定或者修改锁编号
        /// 锁具返回值超过4个字符说明修改成功，否则修改失败
        /// </summary>
        /// <param name="comNum">锁具插入了指定的端口</param>
        /// <param name="lockCode">设定的锁编号如1-3-98-83</param>
        /// <returns>返回结果</returns>
        public static bool WriteLockCode(string comNum, string lockCode)
        {
            // Stays false unless the device's reply is longer than four characters.
            bool Result = false;
            bool status = false;

            try
            {
                //打开锁具的端口波特数为19200
                status = wOpen(comNum, "19200,N,8,1");

                if (status == true)
                {
                    //分割字符串
                    string[] strTemp = lockCode.Split('-');

                    // A number that does not split into exactly four dash-separated parts is
                    // rejected without sending any command.
                    if (strTemp.Length == 4)
                    {
                        //组合成锁具命令格式，也就是每组3个字符，字符个数不足用空格补齐
                        string CodeValue = "";
                        string TempValue = "";

                        for (int i = 0; i < 4; i++)
                        {
                            // Each part is trimmed and then padded with spaces to three
                            // characters, so 1-3-98-83 becomes "1  .3  .98 .83 ", fifteen
                            // characters long.
                            TempValue = strTemp[i].Trim();
                            // Only lengths one to three are handled. An empty part, or one longer
                            // than three, passes through unchanged, which changes the length of
                            // the command.
                            switch (TempValue.Length)
                            {
                                case 1:
                                    TempValue += "  ";
                                    break;
                                case 2:
                                    TempValue += " ";
                                    break;
                                case 3:
                                    break;
                            }

                            // A dot follows each of the first three parts but not the last.
                            if (i != 3)
                            {
                                TempValue += ".";
                            }

                            CodeValue += TempValue;
                        }

                        //设定锁编号指令
                        string commandString = "98" + CodeValue + "189.240.178.169671287123d4f6a78";
                        // The built number field sits between a two-character command prefix and a
                        // fixed trailing field, and the reply is judged only by its length.
                        string readValue = SetKeyLockToCom(comNum, 1, commandString);

                        //返回值超过4个字符表示写入成功
                        if (readValue.Length > 4)
                        {
                            Result = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions, such as those from a null lockCode or a null reply, end as false.
                Result = false;
            }
            finally
            {
                if (status == true)
                    wClose();
            }

            return Result;
        }


        /// <summary>
        /// 读密匙编号
        /// </summary>
        /// <param name="comNum">锁具插入了指定的端口</param>
        /// <returns>返回密匙编号（返回空则读取失败，锁具端口错误或者没有正确插入锁具）</returns>
        public static string ReadKeyCode(string comNum)
        {
            //默认为读取失败
            string KeyCode = null;
            // Uses the same open and close bookkeeping as ReadLockCode.
            bool status = false;

            try
            {
                //打开锁具的端口波特数为19200
                status = wOpen(comNum, "19200,N,8,1");

                if (status == true)
                {
                    //此串用于代表各种功能指令
                    string commandString = "a9192.168.1  .1  255.255.255.0  671287123d4f6a78";

                    //读取锁具返回值
                    string readValue = ReadKeyLockFromCom(comNum, 1, commandString);

                    //密匙编号取前4组2字符的16进制值，返回值的正常位数为40位，高于或者低于这个数值，判定为无效
                    if (readValue.Length == 40)
                    {
                        string temp = "";
                        // The number is decoded from the first eight characters exactly as a lock
                        // number is. The whole reply must still be 40 characters long, and the
                        // rest of it is ignored.
                        KeyCode = "";

                        //一共4组值
                        for (int i = 0; i < 4; i++)
                        {
                            //分割2个字符
                            temp = readValue.Substring(i * 2, 2);
                            //转换为10进制数据
                            KeyCode += Convert.ToInt32(temp, 16).ToString();
                            if (i != 3)
                            {
                                //不是最后一位，则加上分割符
                                KeyCode += "-";
                            }
                        }
                    }
                    else
                    {
                        // A reply of any length other than 40 means this port holds no key device.
                        KeyCode = null;
                    }
                }
            }
            catch (Exception)
            {
                // Non-hex pairs or a null reply end here as null.
                KeyCode = null;
            }
            finally
            {
                if (status == true)
                    wClose();
            }

            return KeyCode;
        }

        /// <summary>
        /// 设定或者修改密匙编号
        /// 锁具返回值超过4个字符说明写入成功，否则修改失败
        /// </summary>
        /// <param name="comNum">锁具插入了指定的端口</param>
        /// <param name="keyCode">设定的密匙编号如1-3-98-83</param>
        /// <returns>返回结果</returns>
        public static bool WriteKeyCode(string comNum, string keyCode)
        {
            // As with WriteLockCode, success means a reply longer than four characters.
            bool Result = false;
            bool status = false;

            try
            {
                //打开锁具的端口波特数为19200
                status = wOpen(comNum, "19200,N,8,1");

                if (status == true)
                {
                    //分割字符串
                    string[] strTemp = keyCode.Split('-');

                    // Nothing is sent unless the key number splits into four parts.
                    if (strTemp.Length == 4)
                    {
                        //组合成锁具命令格式，也就是每组3个字符，字符个数不足用空格补齐
                        string CodeValue = "";
                        string TempValue = "";

                        for (int i = 0; i < 4; i++)
                        {
                            // Uses the same padding as WriteLockCode: each part is trimmed and
                            // padded to three characters, with dots after the first three.
                            TempValue = strTemp[i].Trim();
                            switch (TempValue.Length)
                            {
                                case 1:
                                    TempValue += "  ";
                                    break;
                                case 2:
                                    TempValue += " ";
                                    break;
                                case 3:
                                    break;
                            }

                            if (i != 3)
                            {
                                TempValue += ".";
                            }

                            CodeValue += TempValue;
                        }

                        //设定密匙编号指令，此串用于修改密匙编号
                        string commandString = "a8" + CodeValue + "255.255.255.0  671287123d4f6a78";

                        // This command differs from the lock write only in its prefix and trailing
                        // field, and the padded number field is built the same way.
                        string readValue = SetKeyLockToCom(comNum, 1, commandString);

                        //返回值超过4个字符表示写入成功
                        if (readValue.Length > 4)
                        {
                            Result = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions, including a null reply, end as false.
                Result = false;
            }
            finally
            {
                if (status == true)
                    wClose();
            }

            return Result;
        }

        /// <summary>
        /// 读取锁具当前时间
        /// </summary>
        /// <param name="comNum">锁具插入了指定的端口</param>
        /// <returns>返回时间格式如：2009-10-02 22:15:45</returns>
        public static string ReadKeyTime(string comNum)
        {
            //默认为读取失败
            string Keytime = null;
            // Tracks a successful open for the close in finally.
            bool status = false;

            try
            {
                //打开锁具的端口波特数为19200
                status = wOpen(comNum, "19200,N,8,1");

                if (status == true)
                {
                    //读取锁具返回值
                    string readValue = ReadDateFromCom(comNum, 1);

                    // Replies longer than four characters are parsed, but parsing reads fourteen
                    // characters, so a reply of five to thirteen characters makes Substring throw,
                    // which the catch turns into null.
                    if (readValue.Length > 4)
                    {
                        string value = "";
                        string Sec = "";
                        string Min = "";
                        string Hor = "";
                        string Day = "";
                        string Met = "";
                        string YerPreTwoChar = "";

                        //一共7组值，值侧顺序为 秒 分 时 日 周 月 年
                        for (int i = 0; i < 7; i++)
                        {
                            //分割2个字符
                            value = readValue.Substring(i * 2, 2);

                            // Each pair is stored together with the separator it needs. For
                            // example, the first three pairs 45, 15 and 22 become ":45", ":15" and
                            // " 22", which end the result as " 22:15:45".
                            switch (i)
                            {
                                case 0:
                                    Sec = ":" + value;
                                    break;
                                case 1:
                                    Min = ":" + value;
                                    break;
                                case 2:
                                    Hor = " " + value;
                                    break;
                                case 3:
                                    Day = value;
                                    break;
                                case 4:
                                    //直接跳过，不处理了
                                    break;
                                case 5:
                                    Met = value + "-";
                                    break;
                                case 6:
                                    // Only two year digits arrive, so the century is fixed as 20.
                                    // The digits are copied as text and not checked as numbers.
                                    YerPreTwoChar = "20" + value + "-";
                                    break;
                                default:
                                    break;
                            }

                        }

                        // The result is built in this order, not in reading order: year, month and
                        // day, then hour, minute and second.
                        Keytime = YerPreTwoChar + Met + Day + Hor + Min + Sec;

                    }
                    else
                    {
                        Keytime = null;
                    }
                }

            }
            catch (Exception)
            {
                // Exceptions, including a null reply, end as null.
                Keytime = null;
            }
            finally
            {
                if (status == true)
                {
                    wClose();
                }
            }

            return Keytime;
        }

        /// <summary>
        /// 设置锁具时间为电脑当前时间
        /// </summary>
        /// <param name="comNum">锁具插入了指定的端口</param>
        /// <returns>锁具返回"01"时为true</returns>
        public static bool WriteKeyTime(string comNum)
        {
            // True only when the reply is exactly "01".
            bool Result = false;
            bool status = false;

            try
            {
                //打开锁具的端口波特数为19200
                status = wOpen(comNum, "19200,N,8,1");

                if (status == true)
                {
                    // The command is a fixed string, and this method passes no time value of its
                    // own.
                    string commandString = "d1192.168.1  .1  255.255.255.0  671287123d4f6a78";

                    string readValue = SetKeyLockToCom(comNum, 1, commandString);

                    if (readValue == "01")
                    {
                        Result = true;
                    }
                }

            }
            catch (Exception)
            {
                // Exceptions, including a null reply, end as false.
                Result = false;
            }
            finally
            {
                if (status == true)
                {
                    wClose();
                }
            }

            return Result;
        }

        #endregion

        #region 按照专用需求进行锁具与KEY连接访问



        /// <summary>
        /// 添加锁密码到Key中
        /// </summary>
        /// <param name="comNum">锁具插入了指定的端口</param>
        /// <param name="begin">开始日期</param>
        /// <param name="end">结束日期</param>
        /// <param name="lockCode">允许开锁的锁编号</param>
        /// <returns>返回值OK表示成功，UpdateOK表示已经存在已经更新过了，Failed表示失败，OverFlow表示Key中已经超过100个锁，NULL表示异常</returns>
        public static string AddLockCodeToKey(string comNum, string lockCode, DateTime begin, DateTime end)
        {
            // Null comes from an exception, and also from a port that does not open or a lockCode
            // that does not split into four parts.
            string Result = null;
            bool status = false;

            try
            {
                //打开锁具的端口波特数为19200
                status = wOpen(comNum, "19200,N,8,1");

                if (status == true)
                {
                    //分割字符串
                    string[] strTemp = lockCode.Split('-');

                    if (strTemp.Length == 4)
                    {
                        //组合成锁具命令格式，也就是每组3个字符，字符个数不足用空格补齐
                        string CodeValue = "";
                        string TempValue = "";

                        for (int i = 0; i < 4; i++)
                        {
                            // Each part is padded to three characters exactly as in WriteLockCode.
                            TempValue = strTemp[i].Trim();
                            switch (TempValue.Length)
                            {
                                case 1:
                                    TempValue += "  ";
                                    break;
                                case 2:
                                    TempValue += " ";
                                    break;
                                case 3:
                                    break;
                            }

                            if (i != 3)
                            {
                                TempValue += ".";
                            }

                            CodeValue += TempValue;
                        }

                        //组合开始日期和结束日期
                        string Time = begin.ToString("MMdd") + end.ToString("MMdd");

                        //组合指令
                        string commandString = "ea" + CodeValue + Time + "671287123d4f6a7800";

                        // The date field in the command is the MMdd of begin followed by the MMdd
                        // of end, eight digits with no year.
                        string readValue = SetKeyLockToCom(comNum, 1, commandString);

                        // Reply codes map to results as follows: 11 gives OK, 12 gives UpdateOK
                        // and 00 gives OverFlow. 44, 77 and any other reply all give Failed.
                        switch (readValue)
                        {
                            case "11":
                                Result = "OK";
                                break;
                            case "12":
                                Result = "UpdateOK";
                                break;
                            case "44":
                                Result = "Failed";
                                break;
                            case "00":
                                Result = "OverFlow";
                                break;
                            case "77":
                                Result = "Failed";
                                break;
                            default:
                                Result = "Failed";
                                break;
                        }

                    }
                }
            }
            catch (Exception)
            {
                // Exceptions, including a null reply, make the result null.
                Result = null;
            }
            finally
            {
                if (status == true)
                {
                    wClose();
                }
            }

            return Result;
        }


        /// <summary>
        /// 删除磁卡中特定的开锁序列
        /// </summary>
        /// <param name="comNum">锁具插入了指定的端口</param>
        /// <param name="lockCode">删除的锁编号序列</param>
        /// <returns>返回值OK表示成功，Failed表示失败，LockNotFound表示Key中没有此锁，NULL表示异常</returns>
        public static string DeleteLockCodeFromKey(string comNum, string lockCode)
        {
            // As in AddLockCodeToKey, null comes from an exception, an unopened port, or a lock
            // number without four parts.
            string Result = null;
            bool status = false;

            try
            {
                //打开锁具的端口波特数为19200
                status = wOpen(comNum, "19200,N,8,1");

                if (status == true)
                {
                    //分割字符串
                    string[] strTemp = lockCode.Split('-');

                    if (strTemp.Length == 4)
                    {
                        //组合成锁具命令格式，也就是每组3个字符，字符个数不足用空格补齐
                        string CodeValue = "";
                        string TempValue = "";

                        for (int i = 0; i < 4; i++)
                        {
                            // Uses the same three-character padding as the other writers.
                            TempValue = strTemp[i].Trim();
                            switch (TempValue.Length)
                            {
                                case 1:
                                    TempValue += "  ";
                                    break;
                                case 2:
                                    TempValue += " ";
                                    break;
                                case 3:
                                    break;
                            }

                            if (i != 3)
                            {
                                TempValue += ".";
                            }

                            CodeValue += TempValue;
                        }

                        //开始日期和结束日期置零
                        string Time = "00000000";

                        //组合指令
                        string commandString = "ed" + CodeValue + Time + "671287123d4f6a7800";

                        // The date field is eight zeros here, in place of the MMdd pair used when
                        // adding.
                        string readValue = SetKeyLockToCom(comNum, 1, commandString);

                        // Here 00 means the key holds no entry for this lock, not overflow as in
                        // AddLockCodeToKey. 11 is OK, and every other reply is Failed.
                        switch (readValue)
                        {
                            case "11":
                                Result = "OK";
                                break;
                            case "44":
                                Result = "Failed";
                                break;
                            case "00":
                                Result = "LockNotFound";
                                break;
                            case "77":
                                Result = "Failed";
                                break;
                            default:
                                Result = "Failed";
                                break;
                        }

                    }
                }
            }
            catch (Exception)
            {
                Result = null;
            }
            finally
            {
                if (status == true)
                {
                    wClose();
                }
            }

            return Result;
        }


        /// <summary>
        /// 清除钥匙中的所有被访问锁的开锁序列
        /// </summary>
        /// <param name="comNum">锁具插入了指定的端口</param>
        /// <returns>锁具返回"11"时为true</returns>
        public static bool ClearLockCodeInKey(string comNum)
        {
            // True only when the reply is exactly "11", the same success code the add and delete
            // commands use.
            bool Result = false;
            bool status = false;

            try
            {
                //打开锁具的端口波特数为19200
                status = wOpen(comNum, "19200,N,8,1");

                if (status == true)
                {
                    // A fixed command with a zeroed date field like the delete command, and no
                    // lock number is supplied.
                    string commandString = "ec192.168.1  .1  00000000671287123d4f6a7800";

                    string readValue = SetKeyLockToCom(comNum, 1, commandString);

                    if (readValue == "11")
                    {
                        Result = true;
                    }
                }

            }
            catch (Exception)
            {
                Result = false;
            }
            finally
            {
                // The port is closed only if this call opened it.
                if (status == true)
                {
                    wClose();
                }
            }

            return Result;
        }

        #endregion
    }
}
