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
                // Eight bytes from the cryptographic generator, kept non-negative, so calls close
                // together neither repeat nor follow the clock. The result is a string of decimal
                // digits.
                byte[] bytes = new byte[8];
                using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
                    generator.GetBytes(bytes);
                RandomStr = (BitConverter.ToInt64(bytes, 0) & long.MaxValue).ToString();
            }
            catch (Exception)
            {
                RandomStr = "";
            }
            return RandomStr;
        }
    }
}
