/*
 * Tests the Base64 helpers, the disk serial lookup and the license store. Each test runs in its
 * own temporary folder, which holds the disk folders that SYS_BLOCK points to and the isolated
 * store that XDG_CONFIG_HOME places there. Dispose restores the previous directory and variables,
 * then deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using SelteRix;
using Xunit;

// Las pruebas cambian la carpeta actual y variables de entorno: ninguna corre en paralelo.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelteRix.Pruebas
{
    public class Pruebas : IDisposable
    {
        /// <summary>
        /// A random name under the temp path, so each test instance gets a folder no other test has
        /// used.
        /// </summary>
        private readonly string carpeta = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string carpetaAnterior = Environment.CurrentDirectory;
        /// <summary>
        /// This may be null, and Dispose passes it back unchanged; setting a variable to null
        /// removes it.
        /// </summary>
        private readonly string configAnterior = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        // Cada prueba corre en una carpeta temporal nueva, con su almacén aislado dentro.
        public Pruebas()
        {
            Directory.CreateDirectory(carpeta);
            Environment.CurrentDirectory = carpeta;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(carpeta, ".config"));
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = carpetaAnterior;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configAnterior);
            // Clearing SYS_BLOCK keeps later code from reading disks out of a folder that the next
            // line deletes.
            Environment.SetEnvironmentVariable("SYS_BLOCK", null);
            Directory.Delete(carpeta, true);
        }

        [Fact]
        public void CifradoBase64_CodificaYDecodifica()
        {
            Assert.Equal("aG9sYQ==", CifradoBase64.fx_CodificarBase64("hola"));
            Assert.Equal("hola", CifradoBase64.fx_DecodificarBase64("aG9sYQ=="));
        }

        [Fact]
        public void Encrypt_CodificaEnUtf8_y_TextoQueNoEsBase64DaVacio()
        {
            // In UTF-8 "ñ" takes two bytes, so the input is 7 bytes long and encodes to three
            // 4-character groups, ending in "==".
            Assert.Equal("aG9sYSDDsQ==", Encrypt.Base64_Encode("hola ñ"));
            Assert.Equal("hola ñ", Encrypt.Base64_Decode("aG9sYSDDsQ=="));
            // Input that is not Base64 gives an empty string, not an exception.
            Assert.Equal("", Encrypt.Base64_Decode("no-es-base64!"));
        }

        // Crea una carpeta de discos y apunta SYS_BLOCK a ella.
        private string Discos(string nombre)
        {
            string ruta = Path.Combine(carpeta, nombre);
            Directory.CreateDirectory(ruta);
            Environment.SetEnvironmentVariable("SYS_BLOCK", ruta);
            return ruta;
        }

        private static void Disco(string discos, string disco, string archivo, string serie)
        {
            // The "device" folder alone makes the entry count as a disk; a null serie leaves it
            // with no serial file.
            Directory.CreateDirectory(Path.Combine(discos, disco, "device"));
            if (serie != null)
            {
                File.WriteAllText(Path.Combine(discos, disco, archivo), serie);
            }
        }

        [Fact]
        public void HardDrive_serie_DaLaSerieDelUltimoDiscoRecortada()
        {
            string discos = Discos("block");
            Disco(discos, "sda", "serial", " A1 \n");
            Disco(discos, "sdb", Path.Combine("device", "serial"), "  B 2\n");
            // sdb sorts after sda, so its serial wins even though it is read from device/serial.
            // Only the outer whitespace is trimmed, so the inner space in "B 2" stays.
            Assert.Equal("B 2", HardDrive.serie("x"));
        }

        [Fact]
        public void HardDrive_serie_PasaPorAltoUnDiscoSinSerie_y_SinDiscosDaElTextoDado()
        {
            string discos = Discos("block");
            Disco(discos, "sda", "serial", "A1");
            // sdb is still a disk but has no serial, so the result stays with sda's "A1".
            Disco(discos, "sdb", "serial", null);
            Assert.Equal("A1", HardDrive.serie("x"));

            Discos("vacio");
            // An empty disk folder finds no disk, so the argument comes back unchanged.
            Assert.Equal("x", HardDrive.serie("x"));
        }

        [Fact]
        public void SaveLic_Save_y_LoadLic_Load_GuardanYCarganLaLicencia()
        {
            Assert.True(SaveLic.Save("KEY-1"));
            Assert.Equal("KEY-1", LoadLic.Load());
        }

        [Fact]
        public void LoadLic_SinArchivoDaVacio_y_SaveLic_NoSobrescribe()
        {
            Assert.Equal("", LoadLic.Load());
            SaveLic.Save("KEY-1");
            // The second Save still reports true, but the next load shows KEY-1 was kept.
            Assert.True(SaveLic.Save("KEY-2"));
            Assert.Equal("KEY-1", LoadLic.Load());
        }

        [Fact]
        public void SaveLic_Remove_BorraElAlmacen()
        {
            // Remove succeeds even though nothing was saved in this fresh store.
            Assert.True(SaveLic.Remove());
        }

        // Mono lee HOME una sola vez por proceso: el fallo se prueba en el ejemplo, con HOME en la carpeta
        // temporal y un archivo en lugar de la carpeta del almacén.
        [Fact]
        public void SaveLic_Remove_RegistraElFalloEnLaCarpetaPersonal()
        {
            // The relative path places the file inside the test folder, because the constructor
            // made that folder the current directory.
            File.WriteAllText("config", "");
            // The path is quoted so a base directory containing spaces still reaches mono as one
            // argument.
            var inicio = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Example.exe") + "\" KEY-1");
            inicio.UseShellExecute = false;
            inicio.RedirectStandardOutput = true;
            inicio.EnvironmentVariables["HOME"] = carpeta;
            inicio.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(carpeta, "config");
            using (Process ejemplo = Process.Start(inicio))
            {
                Assert.Contains("Remove: False", ejemplo.StandardOutput.ReadToEnd());
            }
            // The failure is expected as a log file in the HOME given to the child process, and
            // the log names the exception type.
            Assert.Contains("IsolatedStorageException", File.ReadAllText(Path.Combine(carpeta, "logg_add.log")));
        }
    }
}
