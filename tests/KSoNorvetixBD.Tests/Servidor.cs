/*
 * Runs AppServer on a free loopback port and builds KSoNorvetix clients that point at it. Login
 * also logs in as "ana"/"clave", the user that the facts expect to see. Every client is recorded,
 * so CerrarClientes and Dispose can close them before the host goes down. Reiniciar replaces the
 * host on the same port, which keeps the clients' address valid.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Xunit;

namespace KSoNorvetixBD.Tests
{
    // Hospeda el servidor sustituto en un puerto libre de localhost.
    public class Servidor : IDisposable
    {
        public int Port;
        ServiceHost host;
        List<KSoNorvetix> clientes = new List<KSoNorvetix>();

        public Servidor()
        {
            // Port 0 lets the system choose a free port. The listener reads which port it got and
            // then releases it, so AppServer can open on that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            host = AppServer.AppServer.Start(Port);
        }

        public KSoNorvetix Conectar()
        {
            KSoNorvetix kso = new KSoNorvetix();
            kso.Set_Appserver("localhost", Port.ToString());
            clientes.Add(kso);
            return kso;
        }

        public KSoNorvetix Login()
        {
            KSoNorvetix kso = Conectar();
            object dataOut;
            string error;
            Assert.Equal(0, kso.ProgramLogin(new object[] { "ana", "clave" }, out dataOut, out error));
            return kso;
        }

        public void Reiniciar()
        {
            // Closing the host ends every open session. The new host reuses Port, so existing
            // clients still point at the right address.
            host.Close();
            host = AppServer.AppServer.Start(Port);
        }

        // El servidor atiende pocas sesiones a la vez: cada prueba cierra las suyas.
        public void CerrarClientes()
        {
            clientes.ForEach(kso => kso.Dispose());
            clientes.Clear();
        }

        public void Dispose()
        {
            // Clients are closed before the host, while their sessions can still be ended.
            CerrarClientes();
            host.Close();
        }
    }
}
