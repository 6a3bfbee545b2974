using System;
using System.ServiceModel;
using System.Runtime.InteropServices;
using KactusDiscovery;

namespace KSoNorvetixBD
{
    #if ! __COCOON__
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("F59A5D72-B289-4F75-8653-E38B2384D365")]
    [ProgId("KSoNorvetixBD.KSoNorvetix")]
    #endif

    public class KSoNorvetix : IKSoNorvetix, Midas.IAppServer, IDisposable
    {

            private ServiceReference.IKSoNorvetixWCF com;
            string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
            object g_data_in, g_data_out;
            string g_Txterror;
            string g_host,g_port;

        
        public KSoNorvetix() {}

        #region Midas Interface
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try
            {
                object result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                return result == null ? System.DBNull.Value : result;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException) {
                InicializaServer();
                object result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                return result == null ? System.DBNull.Value : result;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                object result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                return result == null ? System.DBNull.Value : result;
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params,ref object OwnerData)
        {
            if (CommandText == null) CommandText = "";
            if (Params is DBNull) Params = "";

            Object[] _params;
            if (Params is Object[])
                _params = (Object[])Params;
            else
            {
                _params = new Object[1];
                _params[0] = Params;
            }

            try
            {
                 object result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref _params, ref OwnerData);
              
                 Params = "";

                 return result;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException) {
                InicializaServer();
                object result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref _params, ref OwnerData);
                
                Params = "";
                
                return result;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                object result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref _params, ref OwnerData);
                
                Params = "";
                
                return result;
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        public object AS_DataRequest(string ProviderName, object Data)
        {
            Object[] _data;

            if (!(Data is DBNull))
                _data = (Object[])Data;
            else
            {
                _data = new Object[1];
                _data[0] = "";
            }
            
            try
            {
                 return com.AS_DataRequest(ProviderName, _data);                     
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException) {
                InicializaServer();
                return com.AS_DataRequest(ProviderName, _data);
             }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        public object AS_GetProviderNames() {
            try
            {
                 return com.AS_GetProviderNames();   
             }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException) {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
         }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                 return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException) {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
             }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                 return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
             }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException) {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
             }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex) {
                throw new COMException(ex.Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        #endregion

        #region IKSoNorvetix
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                g_data_in = p_data_in;

                object[] _data_out;
                int res = com.ProgramLogin((object[])p_data_in, out _data_out, out p_txtError);   
                
                p_data_out = _data_out;
                return res;    
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                p_data_out = 0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (TimeoutException ex)
            {
                p_data_out = 0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.Message);
            }
        }
        
        public int Generic(object pDataIN, out object pDataOUT)
        {  
             object[] _data_in;
             if (pDataIN is DBNull)
             {
                 _data_in = new object[1];
                 _data_in[0] = "";
             }
             else
                _data_in = (object[])pDataIN;
            
            try
            {
               object[] _data_out;
               int res = com.Generic(_data_in, out _data_out);
               
               pDataOUT = _data_out;
               return res;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName+Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName+Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName+ex.Message);
            }
        }

        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName+"  "+Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName+"  "+Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName+"  "+ex.Message);
            }
        }

        public void ActualizarSalidas(String pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName+"  "+Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName+"  "+Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName+"  "+ex.Message);
            }
        }

        public void BuscarPathProgramaArreglo(Object pArrPrograma, String pStParams, String pStTipUsua,
                                       String pStCodUsua, out Object pDataOUT)
        {
            try
            {
                Object[] _data_out;
                com.BuscarPathProgramaArreglo((Object[])pArrPrograma, pStParams, pStTipUsua,
                                                        pStCodUsua, out _data_out);
                
                pDataOUT = _data_out;
             }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName+"  "+Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName+"  "+Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName+"  "+ex.Message);
            }
        }

        public int GenerarRMT(object pDataIN)
        {
            try
            {
                return com.GenerarRMT((object[])pDataIN);
             }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName+"  "+Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName+"  "+Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName+"  "+ex.Message);
            }
        }

        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                com.AsignaEmpresa((object[])pDataIN);
             }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName+"  "+Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName+"  "+Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName+"  "+ex.Message);
            }
        }

        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
        try
            {
                object[] _data_out;
                int res = com.EjecutarSQL((object[])pDataIN, out _data_out, out pStError);
                
                pDataOUT = _data_out;
                    
                return res;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                object[] _data_out;
                int res = com.EjecutarSQL((object[])pDataIN, out _data_out, out pStError);
                
                pDataOUT = _data_out;
                    
                return res;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                object[] _data_out;
                int res = com.EjecutarSQL((object[])pDataIN, out _data_out, out pStError);
                
                pDataOUT = _data_out;
                    
                return res;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName+"  "+ex.Message);
            }
        }

        #endregion

        private void InicializaServer() {
            Set_Appserver(g_host, g_port);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1) {
                throw new COMException(g_Txterror);
            }
        }

        public void Set_Appserver(string host, string port) {
            g_host = host;
            g_port = port;
            com = new ServiceWrapper<ServiceReference.IKSoNorvetixWCF>(host, port).Channel;
        }

        private void OnChannelFaulted(object sender, EventArgs e) {
        }


        public void Dispose()
        {
            if (com != null) {
                if (((IClientChannel)com).State == CommunicationState.Faulted)
                {
                    ((IClientChannel)com).Abort();
                }
                else
                {
                    ((IClientChannel)com).Close();
                }
            }
        }

    }
}
