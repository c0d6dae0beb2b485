using System;
using System.Security.Cryptography;

namespace Common
{
    /// <summary>
    /// 随机数辅助类
    /// </summary>
    public class GenRandom
    {
        /// <summary>
        /// 获取随机值
        /// </summary>
        /// <returns></returns>
        public static string GetRandomStr()
        {
            string RandomStr = "";
            try
            {
                // This adds 10,010 to 29,980 ticks (about 1–3 ms) to the current time. The result
                // is a string of decimal digits.
                long nowTicek = DateTime.Now.Ticks + new Random().Next(1, 1000) * 10 + new Random().Next(1000, 2000) * 10;
                RandomStr = nowTicek.ToString();
            }
            catch (Exception)
            {
                RandomStr = "";
            }
            return RandomStr;
        }
    }
}
