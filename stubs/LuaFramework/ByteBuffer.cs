// LuaFramework byte buffer, rewritten for this game: bytes appended in order and taken back whole.
using System.IO;

namespace LuaFramework
{
    public class ByteBuffer
    {
        private readonly MemoryStream stream = new MemoryStream();

        // Appends the bytes as they are, with no length prefix.
        public void WriteBytes(byte[] v)
        {
            stream.Write(v, 0, v.Length);
        }

        public byte[] ToBytes()
        {
            return stream.ToArray();
        }
    }
}
