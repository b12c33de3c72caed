/*
 * Fixed integer codes named Connect, Exception, Disconnect and Message.
 */
using System;

namespace LuaFramework {
    public class Protocal {
        public const int Connect = 101;
        public const int Exception = 102;
        public const int Disconnect = 103;
        public const int Message = 104;
    }
}
