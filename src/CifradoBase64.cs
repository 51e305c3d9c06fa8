/*
 * Converts text to and from Base64 via Encoding.Default, whose code page depends on the runtime
 * and system.
 */
using System;
using System.Text;

namespace SelteRix
{
    public class CifradoBase64
    {
        public static string fx_CodificarBase64(string cadena)
        {
            var textBytes = Encoding.Default.GetBytes(cadena);
            return Convert.ToBase64String(textBytes);
        }

        public static string fx_DecodificarBase64(string cadena_codificadaB64)
        {
            // Invalid Base64 input throws here, since nothing is caught.
            var b64decoded = Convert.FromBase64String(cadena_codificadaB64);
            return Encoding.Default.GetString(b64decoded);
        }
    }
}
