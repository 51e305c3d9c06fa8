/*
 * Stores a license string as one line in a file under ProgramData, creating the folder when
 * needed, and deletes the per-user, per-assembly isolated storage store. Save writes only when the
 * file is absent, so the first saved key stays until the file is deleted by other means, and
 * LoadLic.Load reads the same path back. Remove works on isolated storage, not on that file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SelteRix
{
    public class SaveLic
    {
        public static bool Save(string lic)
        {
            bool result;
            try
            {
                // Crear archivo en ProgramData
                string userPath = @"c:\ProgramData\IXSABEX";
                string configPath = Path.Combine(userPath, "relxd");

                if (!Directory.Exists(configPath))
                {
                    Directory.CreateDirectory(configPath);
                }

                string filename = "v@lid@.dat";
                configPath = Path.Combine(configPath, filename);

                // An existing file is left untouched and the method still reports true.
                if (!File.Exists(configPath))
                {
                    using (FileStream fs1 = File.Create(configPath)) { fs1.Close(); }

                    StreamWriter escritor = new StreamWriter(configPath);
                    escritor.WriteLine(lic); // Terminar escritura
                    escritor.Close(); // Cerrar el archivo
                }

                result = true;

            }
            catch(Exception)
            {
                result = false;
                // The exception propagates, so callers get either true or an exception, never
                // false.
                throw ;
            }

            return result;
        }

        public static bool Remove()
        {
            bool result = false;

            try
            {
                System.IO.IsolatedStorage.IsolatedStorageFile store = System.IO.IsolatedStorage.IsolatedStorageFile.GetStore(System.IO.IsolatedStorage.IsolatedStorageScope.User | System.IO.IsolatedStorage.IsolatedStorageScope.Assembly, null, null);
                store.Remove();
                result = true;
            }
            catch (Exception ex)
            {
                result = false;

                //Si se produce un error registramos la info en un archivo en Mis Documentos
                string rutaLog = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "logg_add.log");
                if (!System.IO.File.Exists(rutaLog))
                {
                    System.IO.File.Create(rutaLog).Close();
                }
                System.IO.TextWriter escritor = new System.IO.StreamWriter(rutaLog, true);
                escritor.WriteLine("<>" + System.DateTime.Now.ToString() + ":: " + ex.ToString());
                escritor.Close();
            }

            return result;
        }
    }
}
