/*
 * Reads the license key stored under ProgramData, at the same path that SaveLic.Save writes to.
 */
using System;
using System.IO;

namespace SelteRix
{
    public  class LoadLic
    {
        public string contenido;
        // Metodo para cargar el "key license"
        public static string Load()
        {
            // Stays empty when the folder or file is missing or the file is empty.
            string result = string.Empty;

            string configPath = Path.Combine(@"c:\ProgramData\IXSABEX", "relxd");
            string filePath = Path.Combine(configPath, "v@lid@.dat");

            try
            {
                if (Directory.Exists(configPath))
                {
                    if (File.Exists(filePath))
                    {
                        using (new FileStream(filePath, FileMode.Open, FileAccess.Read))
                        {
                            using (StreamReader sr = new StreamReader(filePath))
                            {
                                // Each line replaces the previous one, so only the final line is
                                // returned, and a key "A\nB" saved by Save comes back as "B".
                                while (sr.EndOfStream == false)
                                {
                                    result = sr.ReadLine();
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception)
            {
                // Rethrows unchanged, so I/O and permission errors reach the caller.
                throw ;
            }

            return result;
        }
    }
}
