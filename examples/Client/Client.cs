// Plays the Delphi client: creates the COM object KSoNorvetixBD.KSoNorvetix, holds it as IKSoNorvetix and as
// Midas.IAppServer, logs in and makes each call once, printing what came back.
using System;
using KSoNorvetixBD;

namespace Client
{
    public class Client
    {
        public static int Main(string[] args)
        {
            // The same object is used through two interfaces: kso for the KSoNorvetix calls and
            // app for the MIDAS IAppServer calls.
            KSoNorvetix server = new KSoNorvetix();
            IKSoNorvetix kso = server;
            Midas.IAppServer app = server;
            // parms starts as DBNull.Value. It is passed by ref to AS_GetRecords and then to
            // AS_Execute, and whatever is left in it after AS_Execute is printed.
            object dataOut, owner = null, parms = DBNull.Value;
            string error;
            int errors, recs;

            // Needs four arguments, in this order: host, port, user and password. With fewer, an
            // IndexOutOfRangeException is thrown.
            kso.Set_Appserver(args[0], args[1]);
            // A return of 1 means the login failed. The message comes back in error, and the
            // program exits with code 1 without making any other call.
            if (kso.ProgramLogin(new object[] { args[2], args[3] }, out dataOut, out error) == 1)
            {
                Console.WriteLine("ProgramLogin: " + error);
                return 1;
            }
            Console.WriteLine("ProgramLogin: " + Show(dataOut));
            Console.WriteLine("AS_ApplyUpdates: " + Show(app.AS_ApplyUpdates("EMPLEADOS", new object[] { "Ana", "Luis" }, 0, out errors, ref owner)) + ", errores " + errors);
            Console.WriteLine("AS_GetRecords: " + Show(app.AS_GetRecords("EMPLEADOS", -1, out recs, 0, "", ref parms, ref owner)) + ", registros " + recs);
            Console.WriteLine("AS_GetProviderNames: " + Show(app.AS_GetProviderNames()));
            Console.WriteLine("AS_GetParams: " + Show(app.AS_GetParams("EMPLEADOS", ref owner)));
            Console.WriteLine("AS_RowRequest: " + Show(app.AS_RowRequest("EMPLEADOS", 1, 0, ref owner)));
            Console.WriteLine("AS_DataRequest: " + Show(app.AS_DataRequest("EMPLEADOS", new object[] { "dato", 7 })));
            kso.AsignaEmpresa(new object[] { "EMPRESA01" });
            Console.WriteLine("Generic: " + kso.Generic(new object[] { "a", "b" }, out dataOut) + " " + Show(dataOut));
            Console.WriteLine("BuscarFechaServidor: " + kso.BuscarFechaServidor());
            // The user from args[2] is passed again here as pStCodUsua.
            kso.BuscarPathProgramaArreglo(new object[] { "NOMINA", "CONTAB" }, "", "A", args[2], out dataOut);
            Console.WriteLine("BuscarPathProgramaArreglo: " + Show(dataOut));
            Console.WriteLine("GenerarRMT: " + kso.GenerarRMT(new object[] { 1, 2, 3 }));
            Console.WriteLine("EjecutarSQL: " + kso.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out error) + " " + Show(dataOut) + " " + error);
            app.AS_Execute("EMPLEADOS", "DELETE", ref parms, ref owner);
            Console.WriteLine("AS_Execute DELETE: " + Show(parms));
            kso.ActualizarSalidas("NOMINA");
            Console.WriteLine("ActualizarSalidas: NOMINA");
            server.Dispose();
            return 0;
        }

        /// <summary>
        /// Arrays are joined inside braces, so {"Ana","Luis"} gives "{ Ana, Luis }". DBNull prints
        /// as "DBNull", and any other value goes through Convert.ToString.
        /// </summary>
        static string Show(object value)
        {
            object[] items = value as object[];
            return items != null ? "{ " + string.Join(", ", items) + " }" : value is DBNull ? "DBNull" : Convert.ToString(value);
        }
    }
}
