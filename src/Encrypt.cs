/*
 * Converts text to and from Base64 using UTF-8 bytes.
 */
using System;
using System.Text;

namespace SelteRix
{
    public class Encrypt
    {
        public static string Base64_Encode(string cadena_ingreso)
        {      
            var textBytes = Encoding.UTF8.GetBytes(cadena_ingreso);
            return Convert.ToBase64String(textBytes);
        }

        public static string Base64_Decode(string cadena_ingreso)
        {      
            string result;
            try
            {
                var b64decoded = Convert.FromBase64String(cadena_ingreso);
                result = Encoding.UTF8.GetString(b64decoded);
            }
            catch
            {
                // Null or malformed input ends up here, so callers cannot tell it apart from valid
                // Base64 of empty text.
                result = "";
            }
            return result;
        }
    }
}
