using System;
using System.Runtime.InteropServices;

namespace KSoNorvetixBD
{
    #if !__COCOON__
    [ComVisible(true)]
    [Guid("B9BD2F46-FD34-4262-A56A-656F35174A9F")]
    #endif
    
    public interface IKSoNorvetix
    {
        void Set_Appserver(string host, string port);

        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);

        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(String pStCodProg);
        void BuscarPathProgramaArreglo(Object pArrPrograma, String pStParams, String pStTipUsua,
                                       String pStCodUsua, out Object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }
}
