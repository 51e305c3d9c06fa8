/*
 * Takes exactly one license argument, printing usage and exiting with 1 otherwise. It prints the
 * disk serial, saves the license Base64-encoded, prints it decoded after loading, then prints the
 * result of removing the store.
 */
using System;
using SelteRix;

namespace Ejemplo
{
    // Uso: mono Example.exe <licencia>
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Uso: Example.exe <licencia>");
                return 1;
            }
            Console.WriteLine("Serie del disco: " + HardDrive.serie(""));
            SaveLic.Save(Encrypt.Base64_Encode(args[0]));
            Console.WriteLine("Licencia cargada: " + Encrypt.Base64_Decode(LoadLic.Load()));
            Console.WriteLine("Remove: " + SaveLic.Remove());
            return 0;
        }
    }
}
