/*
 * Abstracts storage of one byte array, read synchronously and written asynchronously.
 */
using System.Threading.Tasks;

namespace JalmeDor.Core.Login
{
	public interface MELLAREXTokenCacheSaver
	{
		public byte[] ReadAllBytes();

		public Task WriteAllBytesAsync(byte[] bytesToWrite);
	}
}
