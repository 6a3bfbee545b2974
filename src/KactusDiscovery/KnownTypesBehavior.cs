using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Description;

namespace KactusDiscovery
{
    // El WCF de Mono no entrega los [ServiceKnownType] de una operación síncrona a su serializador:
    // este comportamiento los entrega, para que un object[] (arreglo variante de Delphi) viaje en un object.
    public class KnownTypesBehavior : DataContractSerializerOperationBehavior
    {
        private OperationDescription operation;

        public KnownTypesBehavior(OperationDescription operation) : base(operation)
        {
            this.operation = operation;
        }

        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
        {
            // The knownTypes argument is ignored, and the operation's own KnownTypes are passed on
            // instead.
            return base.CreateSerializer(type, name, ns, operation.KnownTypes);
        }

        /// <summary>
        /// Must run before the channel is created or the host opened; both callers here do so.
        /// </summary>
        public static void Apply(ServiceEndpoint endpoint)
        {
            foreach (OperationDescription operation in endpoint.Contract.Operations)
            {
                operation.Behaviors.Remove<DataContractSerializerOperationBehavior>();
                operation.Behaviors.Add(new KnownTypesBehavior(operation));
            }
        }
    }
}
