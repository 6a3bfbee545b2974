// Stand-in for the application server behind IKSoNorvetixWCF, the maker's own program, which can't be had:
// it answers each call from its input and from an in-memory store shared by all sessions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using KactusDiscovery;
using KSoNorvetixBD.ServiceReference;

namespace AppServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class AppServer : IKSoNorvetixWCF
    {
        static Dictionary<string, List<object>> store = new Dictionary<string, List<object>>();
        public static List<string> Salidas = new List<string>();
        string user;
        object company;

        public static void Main(string[] args)
        {
            ServiceHost host = Start(args.Length > 0 ? int.Parse(args[0]) : 8085);
            Console.WriteLine("AppServer escuchando en " + host.Description.Endpoints[0].Address);
            Thread.Sleep(Timeout.Infinite);
        }

        public static ServiceHost Start(int port)
        {
            ServiceHost host = new ServiceHost(typeof(AppServer));
            KnownTypesBehavior.Apply(host.AddServiceEndpoint(typeof(IKSoNorvetixWCF), new NetTcpBinding(SecurityMode.None),
                "net.tcp://localhost:" + port + "/IKSoNorvetixWCF"));
            host.Open();
            return host;
        }

        static string Item(object[] data, int index)
        {
            return data != null && data.Length > index ? Convert.ToString(data[index]) : "";
        }

        void Sesion()
        {
            if (user == null) throw new FaultException("Sesión no iniciada");
        }

        List<object> Rows(string ProviderName)
        {
            Sesion();
            lock (store)
            {
                if (!store.ContainsKey(ProviderName)) store[ProviderName] = new List<object>();
                return store[ProviderName];
            }
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            if (Item(pDataIN, 0) == "" || Item(pDataIN, 1) == "")
            {
                pDataOUT = new object[0];
                pStError = "Usuario o clave vacíos";
                return 1;
            }
            user = Item(pDataIN, 0);
            pDataOUT = new object[] { user };
            pStError = "";
            return 0;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            List<object> rows = Rows(ProviderName);
            lock (store) rows.AddRange(Delta as object[] ?? new object[] { Delta });
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            List<object> rows = Rows(ProviderName);
            object[] result;
            lock (store) result = (Count < 0 ? rows : rows.Take(Count)).ToArray();
            RecsOut = result.Length;
            return result;
        }

        public object AS_GetProviderNames()
        {
            Sesion();
            lock (store) return string.Join(",", store.Where(p => p.Value.Count > 0).Select(p => p.Key).OrderBy(n => n));
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            return Rows(ProviderName).Count;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            return Rows(ProviderName)[(int)Row];
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Sesion();
            return Data;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            List<object> rows = Rows(ProviderName);
            if (CommandText != "DELETE") throw new FaultException("Comando no soportado: " + CommandText);
            lock (store)
            {
                Params = rows.Count;
                rows.Clear();
            }
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Sesion();
            pDataOUT = new object[] { user, company }.Concat(pDataIN).ToArray();
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            Sesion();
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Sesion();
            lock (Salidas) Salidas.Add(user + ":" + pStCodProg);
            Console.WriteLine("Salida: " + user + ":" + pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Sesion();
            pDataOUT = pArrPrograma.Select(p => (object)(p + ".exe")).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Sesion();
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Sesion();
            company = pDataIN[0];
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Sesion();
            string sql = Item(pDataIN, 0);
            pDataOUT = sql == "" ? new object[0] : new object[] { sql };
            pStError = sql == "" ? "Sentencia vacía" : "";
            return sql == "" ? 1 : 0;
        }
    }
}
