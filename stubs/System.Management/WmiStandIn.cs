// Stand-in for WMI (System.Management), which is a Windows service: it holds only the members
// that HardDrive.cs calls and answers every query with this machine's disks (Win32_DiskDrive),
// read from /sys/block, or from the folder that the SYS_BLOCK environment variable names.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementException : Exception
    {
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> propiedades;

        internal ManagementObject(Dictionary<string, object> propiedades)
        {
            this.propiedades = propiedades;
        }

        public object this[string propiedad]
        {
            get { return propiedades[propiedad]; }
        }
    }

    public class ManagementObjectSearcher
    {
        public ManagementObjectSearcher(string scope, string query)
        {
        }

        // One object a disk, in name order: each folder with a "device" entry (loop and zram have none).
        public ManagementObjectCollection Get()
        {
            string carpeta = Environment.GetEnvironmentVariable("SYS_BLOCK") ?? "/sys/block";
            var discos = Directory.GetDirectories(carpeta)
                .Where(disco => Directory.Exists(Path.Combine(disco, "device")))
                .OrderBy(disco => disco, StringComparer.Ordinal)
                .Select(disco => new ManagementObject(new Dictionary<string, object>
                {
                    { "SerialNumber", LeerSerie(disco) }
                }));
            return new ManagementObjectCollection(discos.ToList());
        }

        private static string LeerSerie(string disco)
        {
            foreach (string archivo in new[] { "serial", Path.Combine("device", "serial") })
            {
                string ruta = Path.Combine(disco, archivo);
                if (File.Exists(ruta))
                {
                    return File.ReadAllText(ruta);
                }
            }
            return null;
        }
    }

    public class ManagementObjectCollection
    {
        private readonly List<ManagementObject> objetos;

        internal ManagementObjectCollection(List<ManagementObject> objetos)
        {
            this.objetos = objetos;
        }

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(objetos.GetEnumerator());
        }

        public class ManagementObjectEnumerator : IDisposable
        {
            private List<ManagementObject>.Enumerator actual;

            internal ManagementObjectEnumerator(List<ManagementObject>.Enumerator actual)
            {
                this.actual = actual;
            }

            public ManagementObject Current
            {
                get { return actual.Current; }
            }

            public bool MoveNext()
            {
                return actual.MoveNext();
            }

            public void Dispose()
            {
            }
        }
    }
}
