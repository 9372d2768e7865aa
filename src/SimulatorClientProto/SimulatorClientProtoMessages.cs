/*
 * Defines two protobuf message classes in the Google.Protobuf generated style.
 * MasterClientValidateAck has two int32 fields, and RemoteEvent has two int32 fields plus a bytes
 * payload. Each class writes with WriteTo, sizes with CalculateSize and reads back in
 * MergeFrom(CodedInputStream). It keeps unrecognised fields in _unknownFields so they are written
 * out again. A field equal to its default (0 or empty bytes) is not written, so a reader sees an
 * absent field and a default one alike. Descriptor lookups go through
 * SimulatorClientProtoReflection by message index.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace SimulatorClientProto
{
    public sealed class MasterClientValidateAck : pb::IMessage<MasterClientValidateAck>
    {
        /// <summary>
        /// One parser is shared; its factory creates a fresh empty message for each parse, which
        /// MergeFrom(CodedInputStream) then fills.
        /// </summary>
        private static readonly pb::MessageParser<MasterClientValidateAck> _parser = new pb::MessageParser<MasterClientValidateAck>(() => new MasterClientValidateAck());
        /// <summary>
        /// Holds fields whose tags this class does not handle; it stays null until such a field is
        /// read or merged.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCode]
        public static pb::MessageParser<MasterClientValidateAck> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public static pbr::MessageDescriptor Descriptor
        {
            // Index 0 must match this message's position in the file descriptor.
            get { return SimulatorClientProtoReflection.Descriptor.MessageTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        pbr::MessageDescriptor pb::IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public MasterClientValidateAck()
        {
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public MasterClientValidateAck(MasterClientValidateAck other) : this()
        {
            userId_ = other.userId_;
            netWorkId_ = other.netWorkId_;
            // The ints copy by value; the unknown-field set is cloned so the copy does not share
            // it with the source.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public MasterClientValidateAck Clone()
        {
            return new MasterClientValidateAck(this);
        }

        /// <summary>
        /// Field numbers 1 and 2 are the wire identities; changing them breaks reading data from
        /// peers built from the same schema.
        /// </summary>
        public const int UserIdFieldNumber = 1;
        private int userId_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int UserId
        {
            get { return userId_; }
            set { userId_ = value; }
        }

        public const int NetWorkIdFieldNumber = 2;
        private int netWorkId_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int NetWorkId
        {
            get { return netWorkId_; }
            set { netWorkId_ = value; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            // An argument of any other type becomes null through "as" and so compares unequal.
            return Equals(other as MasterClientValidateAck);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool Equals(MasterClientValidateAck other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(other, this)) return true;
            if (UserId != other.UserId) return false;
            if (NetWorkId != other.NetWorkId) return false;
            // object.Equals also treats two null unknown-field sets as equal.
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            // Zero fields are skipped, the same rule WriteTo uses, so a default field adds
            // nothing; XOR makes the result independent of field order.
            if (UserId != 0) hash ^= UserId.GetHashCode();
            if (NetWorkId != 0) hash ^= NetWorkId.GetHashCode();
            if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public override string ToString()
        {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(pb::CodedOutputStream output)
        {
            if (UserId != 0)
            {
                // Tag 8 is (1 << 3) | 0, field 1 with wire type 0 (varint).
                output.WriteRawTag(8);
                output.WriteInt32(UserId);
            }
            if (NetWorkId != 0)
            {
                // Tag 16 is (2 << 3) | 0, field 2 as a varint.
                output.WriteRawTag(16);
                output.WriteInt32(NetWorkId);
            }
            if (_unknownFields != null)
            {
                // Unknown fields are appended after the known ones, so fields read but not
                // understood are written back out.
                _unknownFields.WriteTo(output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            // The 1 counts the one-byte tag; ComputeInt32Size gives the varint length, which is 10
            // bytes for any negative value.
            if (UserId != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(UserId);
            if (NetWorkId != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(NetWorkId);
            if (_unknownFields != null) size += _unknownFields.CalculateSize();
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(MasterClientValidateAck other)
        {
            // Merging null does nothing; nonzero fields from other overwrite this message's
            // fields, and zero fields leave existing values alone.
            if (other == null) return;
            if (other.UserId != 0) UserId = other.UserId;
            if (other.NetWorkId != 0) NetWorkId = other.NetWorkId;
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(pb::CodedInputStream input)
        {
            uint tag;
            // ReadTag returns 0 at the end of input, which ends the loop; each tag says which
            // field the following value belongs to.
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        // Unhandled tags are kept rather than dropped, including a known field
                        // number sent with another wire type; e.g. tag 10 is (1 << 3) | 2 and
                        // lands here.
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    case 8:
                        // If field 1 appears twice, the later value overwrites the earlier one.
                        UserId = input.ReadInt32();
                        break;
                    case 16:
                        NetWorkId = input.ReadInt32();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Carries an event id, a user id and a byte payload in Paras, whose layout this class does not
    /// interpret.
    /// </summary>
    public sealed class RemoteEvent : pb::IMessage<RemoteEvent>
    {
        private static readonly pb::MessageParser<RemoteEvent> _parser = new pb::MessageParser<RemoteEvent>(() => new RemoteEvent());
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCode]
        public static pb::MessageParser<RemoteEvent> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public static pbr::MessageDescriptor Descriptor
        {
            // Index 1 must match this message's position in the file descriptor.
            get { return SimulatorClientProtoReflection.Descriptor.MessageTypes[1]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        pbr::MessageDescriptor pb::IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public RemoteEvent()
        {
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public RemoteEvent(RemoteEvent other) : this()
        {
            eventId_ = other.eventId_;
            userId_ = other.userId_;
            // ByteString is immutable, so the copy refers to the same payload instead of
            // duplicating the bytes.
            paras_ = other.paras_;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public RemoteEvent Clone()
        {
            return new RemoteEvent(this);
        }

        public const int EventIdFieldNumber = 1;
        private int eventId_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int EventId
        {
            get { return eventId_; }
            set { eventId_ = value; }
        }

        public const int UserIdFieldNumber = 2;
        private int userId_;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int UserId
        {
            get { return userId_; }
            set { userId_ = value; }
        }

        public const int ParasFieldNumber = 3;
        /// <summary>
        /// The field starts as ByteString.Empty and the setter throws on null, so Paras is never
        /// null and Paras.Length needs no null check.
        /// </summary>
        private pb::ByteString paras_ = pb::ByteString.Empty;
        [global::System.Diagnostics.DebuggerNonUserCode]
        public pb::ByteString Paras
        {
            get { return paras_; }
            set { paras_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as RemoteEvent);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool Equals(RemoteEvent other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(other, this)) return true;
            if (EventId != other.EventId) return false;
            if (UserId != other.UserId) return false;
            // ByteString overloads != to compare contents, so equal bytes held in different
            // instances still compare equal.
            if (Paras != other.Paras) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            if (EventId != 0) hash ^= EventId.GetHashCode();
            if (UserId != 0) hash ^= UserId.GetHashCode();
            // An empty payload is skipped, the same rule that WriteTo and CalculateSize use.
            if (Paras.Length != 0) hash ^= Paras.GetHashCode();
            if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public override string ToString()
        {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public void WriteTo(pb::CodedOutputStream output)
        {
            if (EventId != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(EventId);
            }
            if (UserId != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(UserId);
            }
            if (Paras.Length != 0)
            {
                // Tag 26 is (3 << 3) | 2, field 3 with wire type 2 (length-delimited); WriteBytes
                // writes a length prefix and then the bytes.
                output.WriteRawTag(26);
                output.WriteBytes(Paras);
            }
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (EventId != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(EventId);
            if (UserId != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(UserId);
            // ComputeBytesSize includes the length prefix; e.g. a 5-byte payload costs 1 tag byte
            // + 1 length byte + 5 = 7 bytes.
            if (Paras.Length != 0) size += 1 + pb::CodedOutputStream.ComputeBytesSize(Paras);
            if (_unknownFields != null) size += _unknownFields.CalculateSize();
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(RemoteEvent other)
        {
            if (other == null) return;
            if (other.EventId != 0) EventId = other.EventId;
            if (other.UserId != 0) UserId = other.UserId;
            // An empty payload in other does not clear a nonempty one here, because empty counts
            // as unset.
            if (other.Paras.Length != 0) Paras = other.Paras;
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public void MergeFrom(pb::CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    case 8:
                        EventId = input.ReadInt32();
                        break;
                    case 16:
                        UserId = input.ReadInt32();
                        break;
                    case 26:
                        // ReadBytes reads the length prefix and then that many bytes into a new
                        // ByteString.
                        Paras = input.ReadBytes();
                        break;
                }
            }
        }
    }
}
