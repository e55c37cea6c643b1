/*
 * Compresses one file into a BZip2 file, or expands one back, by streaming the whole input through
 * a SharpZipLib BZip2 stream that wraps the output or input file stream.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;

namespace CropRecordsPCL.Helper
{
	public static class BZip
	{
		public static void CompressFile(string inputFilename, string outputBZip2Filename, int blockSize = 9)
		{
			// In BZip2 the block size counts units of 100 KB, so 9 is the largest block.
			if (blockSize < 1 || blockSize > 9)
			{
				throw new ArgumentOutOfRangeException(nameof(blockSize), "Block size must be between 1 and 9.");
			}

			// The using blocks are disposed in reverse order, so the BZip2 stream is closed first
			// and writes its end data before the file stream closes.
			using (var inputStream = File.OpenRead(inputFilename))
			using (var outputStream = File.Create(outputBZip2Filename))
			using (var bzip2OutputStream = new BZip2OutputStream(outputStream, blockSize))
			{
				inputStream.CopyTo(bzip2OutputStream);
			}
		}

		public static void DecompressFile(string inputBZip2Filename, string outputFilename)
		{
			using (var inputStream = File.OpenRead(inputBZip2Filename))
			using (var outputStream = File.Create(outputFilename))
			using (var bzip2InputStream = new BZip2InputStream(inputStream))
			{
				bzip2InputStream.CopyTo(outputStream);
			}
		}
	}
}
