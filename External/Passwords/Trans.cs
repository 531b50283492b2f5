/*
 * Encodes each character of a string as its numeric code with a leading dash, and decodes such a
 * string back.
 */
using System;

namespace External.Passwords
{
    public static class Trans
    {
        /// <summary>
        /// For example "Ab" becomes "-65-98"; an empty input gives an empty result.
        /// </summary>
        public static string Translate(string sQuery)
        {
            string sResult = "";

            for (int i = 0; i < sQuery.Length; i++)
            {
                sResult += "-" + Convert.ToInt32(sQuery[i]);

            }

            return sResult;


        }
        public static string ReTranslate(string sQuery)
        {
            string sResult = string.Empty;

            // If a piece is not a number, decoding stops and the characters decoded so far are
            // returned.
            try
            {
                var sWords = sQuery.Split(new[] { "-" },
                                          StringSplitOptions.RemoveEmptyEntries);
                foreach (var sWord in sWords)
                {
                    sResult += ((char)int.Parse(sWord)).ToString();
                }
            }
            catch (Exception ex)
            {

            }

            return sResult;

        }
    }
}
