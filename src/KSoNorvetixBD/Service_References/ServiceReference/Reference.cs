using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace KSoNorvetixBD.ServiceReference
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "http://kactus", ConfigurationName = "ServiceReference.IKSoNorvetixWCF", SessionMode = SessionMode.Required)]
    public interface IKSoNorvetixWCF
    {
        [OperationContract(Action = "http://kactus/IKSoNorvetixWCF/AS_ApplyUpdates", ReplyAction = "http://kactus/IKSoNorvetixWCF/AS_ApplyUpdatesResponse")]
        [ServiceKnownType(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);

        [OperationContract(Action = "http://kactus/IKSoNorvetixWCF/AS_GetRecords", ReplyAction = "http://kactus/IKSoNorvetixWCF/AS_GetRecordsResponse")]
        [ServiceKnownType(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);

        [OperationContract(Action = "http://kactus/IKSoNorvetixWCF/AS_DataRequest", ReplyAction = "http://kactus/IKSoNorvetixWCF/AS_DataRequestResponse")]
        [ServiceKnownType(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);

        [OperationContract(Action = "http://kactus/IKSoNorvetixWCF/AS_GetProviderNames", ReplyAction = "http://kactus/IKSoNorvetixWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();

        [OperationContract(Action = "http://kactus/IKSoNorvetixWCF/AS_GetParams", ReplyAction = "http://kactus/IKSoNorvetixWCF/AS_GetParamsResponse")]
        [ServiceKnownType(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);

        [OperationContract(Action = "http://kactus/IKSoNorvetixWCF/AS_RowRequest", ReplyAction = "http://kactus/IKSoNorvetixWCF/AS_RowRequestResponse")]
        [ServiceKnownType(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);

        [OperationContract(Action = "http://kactus/IKSoNorvetixWCF/AS_Execute", ReplyAction = "http://kactus/IKSoNorvetixWCF/AS_ExecuteResponse")]
        [ServiceKnownType(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);

        [OperationContract(Action = "http://kactus/IKSoNorvetixWCF/ProgramLogin", ReplyAction = "http://kactus/IKSoNorvetixWCF/ProgramLoginResponse")]
        [ServiceKnownType(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);

        [OperationContract(Action = "http://kactus/IKSoNorvetixWCF/Generic", ReplyAction = "http://kactus/IKSoNorvetixWCF/GenericResponse")]
        [ServiceKnownType(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);

        [OperationContract(Action = "http://kactus/IKSoNorvetixWCF/BuscarFechaServidor", ReplyAction = "http://kactus/IKSoNorvetixWCF/BuscarFechaServidorResponse")]
        DateTime BuscarFechaServidor();

        [OperationContract(Action = "http://kactus/IKSoNorvetixWCF/ActualizarSalidas", ReplyAction = "http://kactus/IKSoNorvetixWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);

        [OperationContract(Action = "http://kactus/IKSoNorvetixWCF/BuscarPathProgramaArreglo", ReplyAction = "http://kactus/IKSoNorvetixWCF/BuscarPathProgramaArregloResponse")]
        [ServiceKnownType(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);

        [OperationContract(Action = "http://kactus/IKSoNorvetixWCF/GenerarRMT", ReplyAction = "http://kactus/IKSoNorvetixWCF/GenerarRMTResponse")]
        [ServiceKnownType(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);

        [OperationContract(Action = "http://kactus/IKSoNorvetixWCF/AsignaEmpresa", ReplyAction = "http://kactus/IKSoNorvetixWCF/AsignaEmpresaResponse")]
        [ServiceKnownType(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);

        [OperationContract(Action = "http://kactus/IKSoNorvetixWCF/EjecutarSQL", ReplyAction = "http://kactus/IKSoNorvetixWCF/EjecutarSQLResponse")]
        [ServiceKnownType(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
    }
}
