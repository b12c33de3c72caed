/*
 * Shared size constants for the Sproto encoding, with error raising a plain Exception carrying the
 * given text.
 */
using System;
namespace Sproto
{
    public class SprotoTypeSize
    {
        public static readonly int sizeof_header = 2;
        public static readonly int sizeof_length = 4;
        public static readonly int sizeof_field = 2;
        /// <summary>
        /// 16777216 is 2^24.
        /// </summary>
        public static readonly int encode_max_size = 16777216;

        public SprotoTypeSize ()
        {
        }

        public static void error (string info)
        {
            throw new Exception (info);
        }
    }
}
