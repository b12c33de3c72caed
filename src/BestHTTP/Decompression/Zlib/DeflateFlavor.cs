/*
 * Internal deflate speed flavors: store only, fast, or slow compression.
 */
namespace BestHTTP.Decompression.Zlib
{
	internal enum DeflateFlavor
	{
		Store = 0,
		Fast = 1,
		Slow = 2
	}
}
