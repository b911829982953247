/*
 * Drives the KPnRspen bridge from the command line, taking servidor, servicio, usuario, clave and
 * proveedor from args[0] to args[4]: it points the bridge at the service, logs in, and asks for
 * the server date and the proveedor's records only when the login code is 0.
 */
using System;
using KPnRspenBD;

namespace Cliente
{
    /// <summary>
    /// Does the COM client's part: Cliente.exe servidor servicio usuario clave proveedor
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            KPnRspen bridge = new KPnRspen();
            IKPnRspen kpn = bridge;
            Midas.IAppServer midas = bridge;
            kpn.Set_Appserver(args[0], args[1]);
            object datosOut;
            string error;
            int codigo = kpn.ProgramLogin(new object[] { args[2], args[3] }, out datosOut, out error);
            // datosOut arrives as a plain object, so an array is printed with its items joined by
            // commas and any other value is printed as one value.
            Console.WriteLine("ProgramLogin: " + codigo + " '" + error + "' " + (datosOut is object[] ? string.Join(",", (object[])datosOut) : Convert.ToString(datosOut)));
            if (codigo == 0)
            {
                Console.WriteLine("BuscarFechaServidor: " + kpn.BuscarFechaServidor());
                int recs;
                object Params = DBNull.Value;
                object OwnerData = null;
                Console.WriteLine("AS_GetRecords: " + midas.AS_GetRecords(args[4], -1, out recs, 0, null, ref Params, ref OwnerData) + " (" + recs + ")");
            }
            bridge.Dispose();
        }
    }
}
