// Stand-in for the sproto C# runtime: message base, wire encoder/decoder and 0-packing, written from the sproto spec.
using System;
using System.Collections.Generic;
using System.Text;

namespace Sproto
{
    public class SprotoStream
    {
        private byte[] buffer = new byte[128];
        private int position;

        public byte[] Buffer { get { return buffer; } }
        public int Position { get { return position; } }

        private void Grow(int need)
        {
            if (position + need <= buffer.Length) return;
            int size = buffer.Length;
            while (size < position + need) size *= 2;
            if (size > SprotoTypeSize.encode_max_size) SprotoTypeSize.error("sproto: encode size exceeds " + SprotoTypeSize.encode_max_size);
            Array.Resize(ref buffer, size);
        }

        public void WriteByte(byte b)
        {
            Grow(1);
            buffer[position++] = b;
        }

        public void Write(byte[] data, int offset, int count)
        {
            Grow(count);
            System.Buffer.BlockCopy(data, offset, buffer, position, count);
            position += count;
        }

        internal void WriteUInt16(int v) { WriteByte((byte)v); WriteByte((byte)(v >> 8)); }

        internal void WriteUInt32(long v)
        {
            for (int i = 0; i < 4; i++) WriteByte((byte)(v >> (8 * i)));
        }

        internal void WriteInt64(long v)
        {
            for (int i = 0; i < 8; i++) WriteByte((byte)(v >> (8 * i)));
        }
    }

    public class SprotoTypeFieldOP
    {
        private readonly bool[] fields;

        public SprotoTypeFieldOP(int max_field_count) { fields = new bool[max_field_count]; }

        public bool has_field(int tag) { return fields[tag]; }

        public void set_field(int tag, bool value) { fields[tag] = value; }

        public void clear_field() { Array.Clear(fields, 0, fields.Length); }
    }

    public abstract class SprotoTypeBase
    {
        protected SprotoTypeFieldOP has_field;
        protected SprotoTypeSerialize serialize;
        protected SprotoTypeDeserialize deserialize;

        protected SprotoTypeBase(int max_field_count)
        {
            has_field = new SprotoTypeFieldOP(max_field_count);
            serialize = new SprotoTypeSerialize(max_field_count);
            deserialize = new SprotoTypeDeserialize();
        }

        protected SprotoTypeBase(int max_field_count, byte[] buffer) : this(max_field_count)
        {
            deserialize.init(buffer, 0, buffer.Length);
        }

        public abstract int encode(SprotoStream stream);

        protected abstract void decode();

        internal int init(byte[] buf, int offset, int end)
        {
            clear();
            int size = deserialize.init(buf, offset, end);
            decode();
            return size;
        }

        public int init(byte[] buf, int offset = 0) { return init(buf, offset, buf.Length); }

        public byte[] encode()
        {
            SprotoStream stream = new SprotoStream();
            int size = encode(stream);
            byte[] result = new byte[size];
            Buffer.BlockCopy(stream.Buffer, 0, result, 0, size);
            return result;
        }

        public void clear() { has_field.clear_field(); }
    }

    // Collects the header words and data parts of one struct, then writes them at close().
    public class SprotoTypeSerialize
    {
        private SprotoStream stream;
        private readonly List<int> words;
        private SprotoStream data;
        private int next_tag;

        public SprotoTypeSerialize(int max_field_count) { words = new List<int>(max_field_count); }

        public void open(SprotoStream stream)
        {
            this.stream = stream;
            words.Clear();
            data = new SprotoStream();
            next_tag = 0;
        }

        public int close()
        {
            int start = stream.Position;
            stream.WriteUInt16(words.Count);
            foreach (int w in words) stream.WriteUInt16(w);
            stream.Write(data.Buffer, 0, data.Position);
            data = null;
            return stream.Position - start;
        }

        private void field(int tag, int word)
        {
            if (tag < next_tag) SprotoTypeSize.error("sproto: tag " + tag + " written out of order");
            if (tag > next_tag) words.Add((tag - next_tag) * 2 - 1);
            words.Add(word);
            next_tag = tag + 1;
        }

        // Starts a data part; returns where its length goes, filled in by end_data.
        private int begin_data(int tag)
        {
            field(tag, 0);
            int at = data.Position;
            data.WriteUInt32(0);
            return at;
        }

        private void end_data(int at)
        {
            long len = data.Position - at - 4;
            for (int i = 0; i < 4; i++) data.Buffer[at + i] = (byte)(len >> (8 * i));
        }

        private static bool fits_int32(long v) { return v >= int.MinValue && v <= int.MaxValue; }

        public void write_integer(long integer, int tag)
        {
            if (integer >= 0 && integer <= 0x7ffe) {
                field(tag, (int)(integer + 1) * 2);
                return;
            }
            field(tag, 0);
            if (fits_int32(integer)) {
                data.WriteUInt32(4);
                data.WriteUInt32(integer);
            } else {
                data.WriteUInt32(8);
                data.WriteInt64(integer);
            }
        }

        public void write_integer(List<long> integer_list, int tag)
        {
            int at = begin_data(tag);
            if (integer_list != null && integer_list.Count > 0) {
                bool wide = false;
                foreach (long v in integer_list) if (!fits_int32(v)) wide = true;
                data.WriteByte((byte)(wide ? 8 : 4));
                foreach (long v in integer_list) {
                    if (wide) data.WriteInt64(v); else data.WriteUInt32(v);
                }
            }
            end_data(at);
        }

        public void write_boolean(bool b, int tag) { field(tag, b ? 4 : 2); }

        private void put_string(string s)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s ?? "");
            data.WriteUInt32(bytes.Length);
            data.Write(bytes, 0, bytes.Length);
        }

        public void write_string(string str, int tag)
        {
            field(tag, 0);
            put_string(str);
        }

        public void write_string(List<string> str_list, int tag)
        {
            int at = begin_data(tag);
            if (str_list != null) foreach (string s in str_list) put_string(s);
            end_data(at);
        }

        public void write_obj(SprotoTypeBase obj, int tag)
        {
            int at = begin_data(tag);
            obj.encode(data);
            end_data(at);
        }

        public void write_obj<T>(List<T> obj_list, int tag) where T : SprotoTypeBase
        {
            int at = begin_data(tag);
            if (obj_list != null) {
                foreach (T obj in obj_list) {
                    int item = data.Position;
                    data.WriteUInt32(0);
                    obj.encode(data);
                    end_data(item);
                }
            }
            end_data(at);
        }
    }

    // Reads one struct: read_tag walks the header words, data parts are taken in order.
    public class SprotoTypeDeserialize
    {
        private byte[] buf;
        private int begin, end, field_count, field_index, next_tag, data_pos;
        private int word;

        private static void need(bool ok)
        {
            if (!ok) SprotoTypeSize.error("sproto: malformed data");
        }

        private int u16(int at) { return buf[at] | (buf[at + 1] << 8); }

        private int u32(int at)
        {
            need(at + 4 <= end);
            long v = (uint)(buf[at] | (buf[at + 1] << 8) | (buf[at + 2] << 16) | (buf[at + 3] << 24));
            need(at + 4 + v <= end);
            return (int)v;
        }

        // Returns the size of the struct at offset; fewer than 2 bytes left read as an empty struct.
        internal int init(byte[] data, int offset, int limit)
        {
            buf = data;
            begin = offset;
            end = limit;
            field_index = 0;
            next_tag = 0;
            if (offset + 2 > limit) {
                field_count = 0;
                data_pos = offset;
                return limit - offset;
            }
            field_count = u16(offset);
            need(offset + 2 + field_count * 2 <= limit);
            data_pos = offset + 2 + field_count * 2;
            int pos = data_pos;
            for (int i = 0; i < field_count; i++) {
                if (u16(offset + 2 + i * 2) == 0) pos += 4 + u32(pos);
            }
            return pos - offset;
        }

        public int read_tag()
        {
            while (field_index < field_count) {
                int v = u16(begin + 2 + field_index * 2);
                field_index++;
                if ((v & 1) != 0) {
                    next_tag += (v + 1) / 2;
                    continue;
                }
                word = v;
                return next_tag++;
            }
            return -1;
        }

        // Takes the next data part, returning its start; len receives its size.
        private int take_data(out int len)
        {
            need(word == 0);
            len = u32(data_pos);
            int start = data_pos + 4;
            data_pos = start + len;
            return start;
        }

        private long read_int(int at, int size)
        {
            if (size != 4 && size != 8) SprotoTypeSize.error("sproto: bad integer size " + size);
            long v = 0;
            for (int i = size - 1; i >= 0; i--) v = (v << 8) | buf[at + i];
            return size == 4 ? (int)v : v;
        }

        public long read_integer()
        {
            if (word != 0) return word / 2 - 1;
            int len;
            int at = take_data(out len);
            return read_int(at, len);
        }

        public List<long> read_integer_list()
        {
            int len;
            int at = take_data(out len);
            List<long> list = new List<long>();
            if (len == 0) return list;
            int size = buf[at];
            need((size == 4 || size == 8) && (len - 1) % size == 0);
            for (int p = at + 1; p < at + len; p += size) list.Add(read_int(p, size));
            return list;
        }

        public bool read_boolean()
        {
            return read_integer() != 0;
        }

        public string read_string()
        {
            int len;
            int at = take_data(out len);
            return Encoding.UTF8.GetString(buf, at, len);
        }

        public List<string> read_string_list()
        {
            int len;
            int at = take_data(out len);
            List<string> list = new List<string>();
            for (int p = at; p < at + len;) {
                int n = u32(p);
                list.Add(Encoding.UTF8.GetString(buf, p + 4, n));
                p += 4 + n;
            }
            return list;
        }

        public T read_obj<T>() where T : SprotoTypeBase, new()
        {
            int len;
            int at = take_data(out len);
            T obj = new T();
            obj.init(buf, at, at + len);
            return obj;
        }

        public List<T> read_obj_list<T>() where T : SprotoTypeBase, new()
        {
            int len;
            int at = take_data(out len);
            List<T> list = new List<T>();
            for (int p = at; p < at + len;) {
                int n = u32(p);
                T obj = new T();
                obj.init(buf, p + 4, p + 4 + n);
                list.Add(obj);
                p += 4 + n;
            }
            return list;
        }

        public void read_unknow_data()
        {
            if (word != 0) return;
            int len;
            take_data(out len);
        }
    }

    // The spec's 0-packing: per 8-byte group a bitmap byte and the nonzero bytes; 0xFF, N => (N+1) raw groups.
    public class SprotoPack
    {
        private static int group_nonzero(byte[] src, int at, int len)
        {
            int n = 0;
            for (int i = 0; i < 8; i++) if (at + i < len && src[at + i] != 0) n++;
            return n;
        }

        public byte[] pack(byte[] data, int len = 0)
        {
            if (len == 0) len = data.Length;
            List<byte> result = new List<byte>(len + 2 + len / 8);
            int at = 0;
            while (at < len) {
                if (group_nonzero(data, at, len) == 8) {
                    int groups = 1;
                    while (groups < 256 && at + groups * 8 < len && group_nonzero(data, at + groups * 8, len) >= 6) groups++;
                    result.Add(0xff);
                    result.Add((byte)(groups - 1));
                    for (int i = 0; i < groups * 8; i++) result.Add(at + i < len ? data[at + i] : (byte)0);
                    at += groups * 8;
                    continue;
                }
                int header = result.Count;
                result.Add(0);
                byte bits = 0;
                for (int i = 0; i < 8; i++) {
                    if (at + i < len && data[at + i] != 0) {
                        bits |= (byte)(1 << i);
                        result.Add(data[at + i]);
                    }
                }
                result[header] = bits;
                at += 8;
            }
            return result.ToArray();
        }

        public byte[] unpack(byte[] data, int len = 0)
        {
            if (len == 0) len = data.Length;
            List<byte> result = new List<byte>(len * 2);
            int at = 0;
            while (at < len) {
                byte bits = data[at++];
                if (bits == 0xff) {
                    if (at >= len) SprotoTypeSize.error("sproto: bad pack data");
                    int count = (data[at++] + 1) * 8;
                    if (at + count > len) SprotoTypeSize.error("sproto: bad pack data");
                    for (int i = 0; i < count; i++) result.Add(data[at + i]);
                    at += count;
                    continue;
                }
                for (int i = 0; i < 8; i++) {
                    if ((bits & (1 << i)) != 0) {
                        if (at >= len) SprotoTypeSize.error("sproto: bad pack data");
                        result.Add(data[at++]);
                    } else {
                        result.Add(0);
                    }
                }
            }
            return result.ToArray();
        }
    }
}
