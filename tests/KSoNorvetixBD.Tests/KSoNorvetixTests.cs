/*
 * Tests KSoNorvetix clients against the substitute AppServer, which Servidor hosts in the same
 * process, with one fact per call. The facts in KSoNorvetixTests share one Servidor. Because the
 * server's row store and Salidas are static, each fact writes under its own provider name, and the
 * facts that read shared data check only for their own entries. Several facts state how the client
 * is expected to translate values: a null result becomes DBNull, a DBNull argument becomes { "" },
 * and server faults become COMException. RenovacionTests uses a Servidor of its own, because it
 * restarts the host.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;

namespace KSoNorvetixBD.Tests
{
    /// <summary>
    /// xUnit creates a new instance of this class for each fact and calls Dispose after it, so
    /// every client a fact opened is closed before the next fact runs.
    /// </summary>
    public class KSoNorvetixTests : IClassFixture<Servidor>, IDisposable
    {
        Servidor servidor;
        /// <summary>
        /// These fields are only targets for out and ref arguments. owner is passed by ref to every
        /// provider call.
        /// </summary>
        object owner = null, dataOut;
        string error;
        int errors, recs;

        public KSoNorvetixTests(Servidor servidor)
        {
            this.servidor = servidor;
        }

        public void Dispose()
        {
            servidor.CerrarClientes();
        }

        /// <summary>
        /// Logs in and stores rows under provider by passing the params array as the Delta of
        /// AS_ApplyUpdates. It returns that same logged-in client, so the chained call runs in the
        /// session that holds the rows.
        /// </summary>
        KSoNorvetix ConFilas(string provider, params object[] rows)
        {
            KSoNorvetix kso = servidor.Login();
            kso.AS_ApplyUpdates(provider, rows, 0, out errors, ref owner);
            return kso;
        }

        [Fact]
        public void ProgramLogin_AceptaYRechaza()
        {
            // Uses Conectar instead of Login, because Login asserts that the login succeeds. Each
            // attempt gets a fresh client.
            Assert.Equal(0, servidor.Conectar().ProgramLogin(new object[] { "ana", "clave" }, out dataOut, out error));
            Assert.Equal(new object[] { "ana" }, dataOut);
            Assert.Equal(1, servidor.Conectar().ProgramLogin(new object[] { "ana", "" }, out dataOut, out error));
            Assert.Equal("Usuario o clave vacíos", error);
        }

        [Fact]
        public void AS_ApplyUpdates_GuardaLasFilas()
        {
            KSoNorvetix kso = servidor.Login();
            object parms = DBNull.Value;
            // The stub's AS_ApplyUpdates returns null, and this fact expects that null to reach
            // the caller as DBNull.Value.
            Assert.Equal(DBNull.Value, kso.AS_ApplyUpdates("APLICAR", new object[] { "Ana", "Luis" }, 0, out errors, ref owner));
            Assert.Equal(0, errors);
            Assert.Equal(new object[] { "Ana", "Luis" }, kso.AS_GetRecords("APLICAR", -1, out recs, 0, null, ref parms, ref owner));
        }

        [Fact]
        public void AS_GetRecords_DevuelveLasFilasPedidas()
        {
            object parms = new object[] { "p" };
            // Only "Ana" comes back, because a Count of 1 takes the first of the two stored rows,
            // Ana and Luis.
            Assert.Equal(new object[] { "Ana" }, ConFilas("REGISTROS", "Ana", "Luis").AS_GetRecords("REGISTROS", 1, out recs, 0, "", ref parms, ref owner));
            Assert.Equal(1, recs);
            // The stub never assigns Params, so this fact expects the client itself to leave "" in
            // parms, in place of the { "p" } it was given.
            Assert.Equal("", parms);
        }

        [Fact]
        public void AS_GetProviderNames_NombraLosProveedores()
        {
            // Contains is used instead of an exact list because the static store also holds the
            // providers of other facts, for example "APLICAR,NOMBRES,PARAMS".
            Assert.Contains("NOMBRES", ((string)ConFilas("NOMBRES", "Ana").AS_GetProviderNames()).Split(','));
        }

        [Fact]
        public void AS_GetParams_CuentaLasFilas()
        {
            Assert.Equal(2, ConFilas("PARAMS", "Ana", "Luis").AS_GetParams("PARAMS", ref owner));
        }

        [Fact]
        public void AS_RowRequest_DevuelveLaFila()
        {
            // Row index 1 selects the second stored row.
            Assert.Equal("Luis", ConFilas("FILA", "Ana", "Luis").AS_RowRequest("FILA", 1, 0, ref owner));
        }

        [Fact]
        public void AS_DataRequest_DevuelveLosDatos()
        {
            KSoNorvetix kso = servidor.Login();
            Assert.Equal(new object[] { "dato", 7 }, kso.AS_DataRequest("DATOS", new object[] { "dato", 7 }));
            // A DBNull argument is expected to arrive at the server as { "" }, which the stub
            // echoes back unchanged.
            Assert.Equal(new object[] { "" }, kso.AS_DataRequest("DATOS", DBNull.Value));
        }

        [Fact]
        public void AS_Execute_BorraLasFilas()
        {
            KSoNorvetix kso = ConFilas("BORRAR", "Ana", "Luis");
            object parms = null;
            kso.AS_Execute("BORRAR", "DELETE", ref parms, ref owner);
            // The stub puts the row count, 2, into Params and then clears the rows, so
            // AS_GetParams afterwards counts 0.
            Assert.Equal(2, parms);
            Assert.Equal(0, kso.AS_GetParams("BORRAR", ref owner));
        }

        [Fact]
        public void Generic_DevuelveEmpresaYDatos()
        {
            KSoNorvetix kso = servidor.Login();
            kso.AsignaEmpresa(new object[] { "EMP01" });
            // Generic returns the length of its input, 2, and puts the logged-in user "ana" and
            // the assigned company in front of the input.
            Assert.Equal(2, kso.Generic(new object[] { "a", 1 }, out dataOut));
            Assert.Equal(new object[] { "ana", "EMP01", "a", 1 }, dataOut);
            // DBNull again arrives as { "" }, so the count is 1 and "" comes after the user and
            // the company.
            Assert.Equal(1, kso.Generic(DBNull.Value, out dataOut));
            Assert.Equal(new object[] { "ana", "EMP01", "" }, dataOut);
        }

        [Fact]
        public void BuscarFechaServidor_DevuelveLaFecha()
        {
            // The server runs in this process and uses the same clock, so a margin of one minute
            // either way is enough.
            Assert.InRange(servidor.Login().BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void ActualizarSalidas_RegistraLaSalida()
        {
            servidor.Login().ActualizarSalidas("NOMINA");
            // Salidas is static and grows across all facts, so the check only requires that this
            // entry is present.
            Assert.Contains("ana:NOMINA", AppServer.AppServer.Salidas);
        }

        [Fact]
        public void BuscarPathProgramaArreglo_DevuelveLasRutas()
        {
            servidor.Login().BuscarPathProgramaArreglo(new object[] { "NOMINA", "CONTAB" }, "", "A", "ana", out dataOut);
            Assert.Equal(new object[] { "NOMINA.exe", "CONTAB.exe" }, dataOut);
        }

        [Fact]
        public void GenerarRMT_EnviaLosDatos()
        {
            Assert.Equal(3, servidor.Login().GenerarRMT(new object[] { 1, 2, 3 }));
        }

        [Fact]
        public void EjecutarSQL_EjecutaORechazaLaSentencia()
        {
            KSoNorvetix kso = servidor.Login();
            Assert.Equal(0, kso.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out error));
            Assert.Equal(new object[] { "SELECT 1" }, dataOut);
            Assert.Equal(1, kso.EjecutarSQL(new object[] { "" }, out dataOut, out error));
            Assert.Equal("Sentencia vacía", error);
        }

        [Fact]
        public void FallosDelServidor_LleganComoCOMException()
        {
            object parms = null;
            // A client that never logged in fails the stub's session check. The fault's message is
            // expected to become the COMException message.
            Assert.Equal("Sesión no iniciada", Assert.Throws<COMException>(() => servidor.Conectar().GenerarRMT(new object[0])).Message);
            Assert.Equal("Comando no soportado: UPDATE", Assert.Throws<COMException>(() => servidor.Login().AS_Execute("X", "UPDATE", ref parms, ref owner)).Message);
        }

        [Fact]
        public void Dispose_CierraElCanal()
        {
            KSoNorvetix kso = servidor.Login();
            kso.Dispose();
            // Once the client is disposed, any further call is expected to fail with a
            // COMException.
            Assert.Throws<COMException>(() => kso.GenerarRMT(new object[0]));
        }
    }

    public class RenovacionTests
    {
        [Fact]
        public void SesionPerdida_SeRenuevaConElLoginGuardado()
        {
            // This test gets its own Servidor, because Reiniciar closes the host that the shared
            // fixture would otherwise keep using.
            using (Servidor servidor = new Servidor())
            {
                KSoNorvetix registros = servidor.Login(), sql = servidor.Login();
                object parms = "", owner = null, dataOut;
                int recs;
                string error;
                // The restart drops the server-side sessions, but the static store survives.
                // "RENOVAR" is never filled, so it reads empty. Both calls need a session, so each
                // client is expected to log in again with the login it saved.
                servidor.Reiniciar();
                Assert.Empty((object[])registros.AS_GetRecords("RENOVAR", -1, out recs, 0, "", ref parms, ref owner));
                Assert.Equal(0, sql.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out error));
            }
        }
    }
}
