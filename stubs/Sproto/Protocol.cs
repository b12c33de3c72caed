// Stand-in for the sproto C# runtime's RPC tables: protocol tag <-> marker type, request and response types.
using System;
using System.Collections.Generic;

namespace Sproto
{
    public class ProtocolFunctionDictionary
    {
        public delegate SprotoTypeBase typeFunc(byte[] buffer, int offset);

        public class MetaInfo
        {
            public KeyValuePair<Type, typeFunc> Request;
            public KeyValuePair<Type, typeFunc> Response;
        }

        private readonly Dictionary<int, MetaInfo> by_tag = new Dictionary<int, MetaInfo>();
        private readonly Dictionary<Type, int> by_type = new Dictionary<Type, int>();

        private MetaInfo meta(int tag)
        {
            MetaInfo info;
            if (!by_tag.TryGetValue(tag, out info)) {
                info = new MetaInfo();
                by_tag.Add(tag, info);
            }
            return info;
        }

        private static KeyValuePair<Type, typeFunc> gen<T>() where T : SprotoTypeBase, new()
        {
            typeFunc f = delegate (byte[] buffer, int offset) {
                T obj = new T();
                obj.init(buffer, offset);
                return obj;
            };
            return new KeyValuePair<Type, typeFunc>(typeof(T), f);
        }

        public void SetProtocol<T>(int tag)
        {
            meta(tag);
            by_type[typeof(T)] = tag;
        }

        public void SetRequest<T>(int tag) where T : SprotoTypeBase, new()
        {
            meta(tag).Request = gen<T>();
        }

        public void SetResponse<T>(int tag) where T : SprotoTypeBase, new()
        {
            meta(tag).Response = gen<T>();
        }

        public int this[Type protocolType]
        {
            get
            {
                int tag;
                if (!by_type.TryGetValue(protocolType, out tag)) SprotoTypeSize.error("sproto: unknown protocol " + protocolType);
                return tag;
            }
        }

        public MetaInfo this[int tag]
        {
            get
            {
                MetaInfo info;
                by_tag.TryGetValue(tag, out info);
                return info;
            }
        }

        private static SprotoTypeBase make(KeyValuePair<Type, typeFunc> type, byte[] buffer, int offset)
        {
            return type.Value == null ? null : type.Value(buffer, offset);
        }

        public SprotoTypeBase GenRequest(int tag, byte[] buffer, int offset = 0)
        {
            MetaInfo info = this[tag];
            return info == null ? null : make(info.Request, buffer, offset);
        }

        public SprotoTypeBase GenResponse(int tag, byte[] buffer, int offset = 0)
        {
            MetaInfo info = this[tag];
            return info == null ? null : make(info.Response, buffer, offset);
        }
    }

    public abstract class ProtocolBase
    {
        private readonly ProtocolFunctionDictionary protocol = new ProtocolFunctionDictionary();

        public ProtocolFunctionDictionary Protocol { get { return protocol; } }
    }
}
