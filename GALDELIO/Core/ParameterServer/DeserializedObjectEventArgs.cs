using System;

namespace GALDELIO.Core.ParameterServer
{
    public delegate void ObjectRecievedEventHandler(object sender, DeserializedObjectEventArgs e);

    public class DeserializedObjectEventArgs : EventArgs
    {
        public DeserializedObjectEventArgs(object theDeserializedObject)
        {
            DeserializedObject = theDeserializedObject;
        }

        public object DeserializedObject { get; private set; }
    }
}
