/*
 * Builds the protobuf file descriptor for the simulator client messages when the type is
 * initialized, with no serialized descriptor literal. The static constructor assembles a
 * FileDescriptorProto through NewMessage and NewField and serializes it. It then passes those
 * bytes to FileDescriptor.FromGeneratedCode together with the CLR type info of the two message
 * classes. The library pairs messages with the GeneratedClrTypeInfo entries by position, and field
 * names with their property names the same way. Both orders must therefore match the order in
 * which messages and fields are added here.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace SimulatorClientProto
{
    /// <summary>
    /// Holder for reflection information of SimulatorClientProto.proto. The file descriptor is built
    /// in code and holds the two messages of the file: 0 MasterClientValidateAck, 1 RemoteEvent.
    /// </summary>
    public static partial class SimulatorClientProtoReflection
    {
        private static pbr::FileDescriptor descriptor;

        /// <summary>File descriptor for SimulatorClientProto.proto</summary>
        public static pbr::FileDescriptor Descriptor
        {
            get { return descriptor; }
        }

        static SimulatorClientProtoReflection()
        {
            pbr::FileDescriptorProto file = new pbr::FileDescriptorProto
            {
                Name = "SimulatorClientProto.proto",
                Package = "SimulatorClientProto",
                Syntax = "proto3",
            };
            // Message order gives the indices that each message's Descriptor reads.
            file.MessageType.Add(NewMessage("MasterClientValidateAck",
                NewField("user_id", "userId", 1, pbr::FieldDescriptorProto.Types.Type.Int32),
                NewField("net_work_id", "netWorkId", 2, pbr::FieldDescriptorProto.Types.Type.Int32)));
            // The field numbers are the wire tags, so changing one stops messages encoded with the
            // old number from decoding into the same field.
            file.MessageType.Add(NewMessage("RemoteEvent",
                NewField("event_id", "eventId", 1, pbr::FieldDescriptorProto.Types.Type.Int32),
                NewField("user_id", "userId", 2, pbr::FieldDescriptorProto.Types.Type.Int32),
                NewField("paras", "paras", 3, pbr::FieldDescriptorProto.Types.Type.Bytes)));

            // FromGeneratedCode takes the descriptor as serialized bytes, so the proto built above
            // is encoded before use.
            byte[] descriptorData = pb::MessageExtensions.ToByteArray(file);
            // The empty dependency array means the file imports no other proto file. The two outer
            // null arguments mean it declares no top-level enums and no extensions.
            descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
                new pbr::FileDescriptor[] { },
                new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[]
                {
                    new pbr::GeneratedClrTypeInfo(typeof(global::SimulatorClientProto.MasterClientValidateAck), global::SimulatorClientProto.MasterClientValidateAck.Parser, new[] { "UserId", "NetWorkId" }, null, null, null, null),
                    new pbr::GeneratedClrTypeInfo(typeof(global::SimulatorClientProto.RemoteEvent), global::SimulatorClientProto.RemoteEvent.Parser, new[] { "EventId", "UserId", "Paras" }, null, null, null, null),
                }));
        }

        private static pbr::DescriptorProto NewMessage(string name, params pbr::FieldDescriptorProto[] fields)
        {
            pbr::DescriptorProto message = new pbr::DescriptorProto { Name = name };
            message.Field.Add(fields);
            return message;
        }

        private static pbr::FieldDescriptorProto NewField(string name, string jsonName, int number, pbr::FieldDescriptorProto.Types.Type type)
        {
            return new pbr::FieldDescriptorProto
            {
                Name = name,
                JsonName = jsonName,
                Number = number,
                Label = pbr::FieldDescriptorProto.Types.Label.Optional,
                Type = type,
            };
        }
    }
}
