/*
 * Decodes a PNG, given as a file path or a byte array, into a two-dimensional array of RGBA
 * pixels. LoadFromStream checks the signature and takes width, height and colour type from the
 * first chunk. It then walks the remaining chunks, keeping the PLTE payload and appending every
 * IDAT payload into one buffer, with the two-byte zlib header cut from the first. That buffer is
 * inflated with DeflateStream, capped at the length the dimensions imply. Palette rows are then
 * unfiltered as raw indices by UnfilterIndexRows, while RGBA rows are unfiltered pixel by pixel
 * from already-decoded neighbours. Only colour types 3 and 6 produce pixel values, and the row
 * layout assumes one byte per palette index or per RGBA channel.
 */
using CropRecordsPCL.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices.JavaScript;
using System.Text;

namespace CropRecordsPCL.Images
{
    /// <summary>
    /// All fields are filled by the decoding constructors; with the parameterless constructor, or
    /// input without a PNG signature, they keep their defaults.
    /// </summary>
    public class CR_PNG
    {
        // .. Constructors ..
        public CR_PNG()
        {

        }

        /// <summary>
        /// Decodes the file immediately; IO and format exceptions reach the caller.
        /// </summary>
        public CR_PNG(string filePath) { LoadFromFile(filePath); }

        /// <summary>
        /// Copies the bytes into a seekable MemoryStream because the chunk loop in LoadFromStream
        /// relies on Position and Length.
        /// </summary>
        public CR_PNG(string fileName, byte[] bytes)
        {
            using var stream = new MemoryStream();
            stream.Write(bytes, 0, bytes.Length);
            stream.Position = 0;
            LoadFromStream(stream);
        }

        // .. Properties ..
        public CR_PNG_Pixel[,] pixels;
        /// <summary>
        /// Width and height size the pixels array, which is indexed [x, y], so the first index is
        /// the column.
        /// </summary>
        public int imageWidth;
        public int imageHeight;
        /// <summary>
        /// Raw PLTE payload with three bytes (R, G, B) per entry, so entry n starts at n * 3. It
        /// stays null when no PLTE chunk is seen, and a later PLTE chunk replaces an earlier one.
        /// </summary>
        public byte[] paletteData;


        // .. Private Methods ..
        private void LoadFromFile(string filePath)
        {
            using Stream stream = File.OpenRead(filePath);
            // File streams are seekable, which the Position and Length checks in the chunk loop
            // need.
            LoadFromStream(stream);
        }

        /// <summary>
        /// Decodes the whole image in one call. On failure the exception propagates and fields may
        /// be partly set; for example, width and height are assigned before a bad chunk length is
        /// found.
        /// </summary>
        private void LoadFromStream(Stream stream)
        {
            try
            {

                // Stays 0 when the signature does not match, which selects neither pixel-decoding
                // branch below.
                byte colorType = 0;






                // PNG splits one compressed stream across IDAT chunks, so their payloads are
                // joined here to be inflated as one stream.
                using var combinedIDatStream = new MemoryStream();

                // The reader is created without leaveOpen, so disposing it also disposes the
                // stream passed in.
                using (var reader = new BinaryReader(stream))
                {
                    // Rewinds so decoding starts at the signature even if the stream was already
                    // advanced.
                    reader.BaseStream.Position = 0;

                    // Read the PNG header (8 bytes)
                    byte[] headerBytes = reader.ReadBytes(8);
                    // The standard eight-byte PNG signature. If it does not match, nothing is
                    // parsed: width and height stay 0, nothing is inflated and pixels stays null.
                    if (headerBytes[0] == 137 && headerBytes[1] == 80 && headerBytes[2] == 78 && headerBytes[3] == 71 &&
                        headerBytes[4] == 13 && headerBytes[5] == 10 && headerBytes[6] == 26 && headerBytes[7] == 10)
                    {
                        // The first chunk is taken to be IHDR; its 13 payload bytes are read
                        // straight after its length and type.
                        int chunklength = BitConverter.ToInt32(reader.ReadBytes(4), 0).SwapEndianness();
                        byte[] chunktype = reader.ReadBytes(4);
                        string outstring = Encoding.Default.GetString(chunktype);
                        if (true)
                        {
                            // Start processing the PNG chunks

                            byte[] ihdrData = reader.ReadBytes(13);
                            // Width and height are the first two 4-byte fields of IHDR, stored
                            // big-endian, and pass through SwapEndianness from
                            // CropRecordsPCL.Helper.
                            imageWidth = BitConverter.ToInt32(ihdrData, 0).SwapEndianness();
                            imageHeight = BitConverter.ToInt32(ihdrData, 4).SwapEndianness();
                            // Byte 8 is bit depth, byte 9 colour type and byte 10 compression
                            // method; only the colour type affects decoding below.
                            int bitDepth = ihdrData[8];
                            colorType = ihdrData[9];
                            int compressionMethod = ihdrData[10];


                            bool iendfound = false;
                            bool removebytes = true;
                            // Each pass handles one chunk; the loop ends at the end of the stream
                            // or after the IEND chunk.
                            while (reader.BaseStream.Position != reader.BaseStream.Length && !iendfound)
                            {
                                // Skips the 4-byte CRC that ends the previous chunk (the IHDR CRC
                                // on the first pass), which leaves the reader at the next chunk's
                                // length.
                                reader.ReadBytes(4);
                                int chunkSize = BitConverter.ToInt32(reader.ReadBytes(4), 0).SwapEndianness();
                                byte[] chunkTypeBytes = reader.ReadBytes(4);
                                string chunkType = Encoding.Default.GetString(chunkTypeBytes);

                                // Rejects a negative length or one larger than the bytes left,
                                // since ReadBytes would otherwise return a short payload without
                                // error.
                                if (chunkSize < 0 || chunkSize > reader.BaseStream.Length - reader.BaseStream.Position)
                                    throw new InvalidDataException("PNG chunk length exceeds the remaining data.");

                                // Setting the flag ends the loop after this pass, so any bytes
                                // after IEND are ignored.
                                if (chunkType == "IEND")
                                {
                                    iendfound = true;
                                }

                                // Zero-length chunks such as IEND read no payload.
                                if (chunkSize > 0)
                                {

                                    byte[] chunkData = reader.ReadBytes(chunkSize);


                                    // Payloads of any other chunk type are read and discarded.
                                    if (chunkType == "IDAT")
                                    {

                                        int trimbefore = 0;
                                        // Only the first IDAT loses two bytes, the zlib stream
                                        // header, because DeflateStream expects raw deflate data;
                                        // later IDATs continue the same stream and are appended
                                        // whole.
                                        if (removebytes) { trimbefore = 2; removebytes = false; }
                                        combinedIDatStream.Write(chunkData, trimbefore, chunkData.Length - trimbefore);
                                    }

                                    if (chunkType == "PLTE")
                                    {
                                        paletteData = chunkData.ToArray();
                                    }
                                }
                            }
                        }
                    }




                    // After reading PNG blah blah blah, do Inflate on concatenated IDAT blocks. 
                    combinedIDatStream.Position = 0; // Move the reader to the beginning of the combined stream


                    // Bytes per pixel for the row layout: 1 for palette indices and 4 for RGBA.
                    // Any other colour type keeps 1, and no pixel branch below handles it, so its
                    // pixels keep default zero values.
                    int bytesPerPixel = 1;
                    if (colorType == 3)
                    {
                        bytesPerPixel = 1;
                    }
                    else if (colorType == 6)
                    {
                        bytesPerPixel = 4;
                    }

                    // Each row is one filter-type byte plus width * bytesPerPixel data bytes. For
                    // example, 10 x 2 RGBA gives 2 * (10 * 4 + 1) = 82. The long cast stops the
                    // product from overflowing int before the Array.MaxLength check.
                    long expectedLength = 0;
                    if (imageWidth > 0 && imageHeight > 0)
                    {
                        expectedLength = imageHeight * ((long)imageWidth * bytesPerPixel + 1);
                        if (expectedLength > Array.MaxLength)
                            throw new InvalidDataException("PNG image dimensions are too large.");
                    }

                    byte[] afterInflateBytes;
                    // Inflates in 80 KB pieces, never asking for more than the bytes still
                    // expected, so data past the image size is not decompressed and an
                    // expectedLength of 0 reads nothing.
                    using (MemoryStream decompressedStream = new MemoryStream())
                    {
                        using (DeflateStream deflateStream = new DeflateStream(combinedIDatStream, CompressionMode.Decompress))
                        {
                            byte[] buffer = new byte[81920];
                            long remaining = expectedLength;
                            int read;
                            while (remaining > 0 && (read = deflateStream.Read(buffer, 0, (int)Math.Min(buffer.Length, remaining))) > 0)
                            {
                                decompressedStream.Write(buffer, 0, read);
                                remaining -= read;
                            }
                        }


                        afterInflateBytes = decompressedStream.ToArray();

                    }



                    if (imageWidth > 0 && imageHeight > 0 && afterInflateBytes is not null)
                    {
                        // Row and pixel offsets below index up to the full expected length, so
                        // short data is rejected first.
                        if (afterInflateBytes.Length < expectedLength)
                            throw new InvalidDataException("PNG image data is shorter than its dimensions require.");
                        if (colorType == 3 && paletteData is null)
                            throw new InvalidDataException("PNG palette image has no PLTE chunk.");
                        // Allocated as [width, height], so pixels are addressed [x, y].
                        pixels = new CR_PNG_Pixel[imageWidth, imageHeight];
                        // PNG filters act on the stored bytes, which for palette images are
                        // indices rather than the looked-up colours, so those rows are unfiltered
                        // in place before the palette lookup.
                        if (colorType == 3)
                            UnfilterIndexRows(afterInflateBytes);



                        for (int y = 0; y < imageHeight; y++)
                        {
                            // Each row's filter byte sits at the start of its stride. For example,
                            // at width 10 with RGBA the stride is 41, so row 1's filter byte is at
                            // 41.
                            byte filterType = afterInflateBytes[y * (imageWidth * bytesPerPixel + 1)];

                            for (int x = 0; x < imageWidth; x++)
                            {
                                // Skips the filter byte, then steps bytesPerPixel per column. For
                                // example, at width 10 with RGBA, y = 1 and x = 2 give 41 + 1 + 8
                                // = 50.
                                int pixelOffset = (y * (imageWidth * bytesPerPixel + 1)) + 1 + x * bytesPerPixel;
                                if (colorType == 3)
                                {
                                    // For palette images the filter has already been undone on the
                                    // raw index bytes, so every such row arrives here as filter
                                    // type 0. Alpha is set to 0 in this branch.
                                    if (filterType == 0) //"None" filter type
                                    {

                                        // Entry n's red, green and blue are at n * 3, n * 3 + 1
                                        // and n * 3 + 2; an index past the palette's end throws
                                        // IndexOutOfRangeException.
                                        byte paletteIndex = afterInflateBytes[pixelOffset];
                                        pixels[x, y].R = paletteData[paletteIndex * 3];
                                        pixels[x, y].G = paletteData[paletteIndex * 3 + 1];
                                        pixels[x, y].B = paletteData[paletteIndex * 3 + 2];
                                        pixels[x, y].A = 0;

                                    }
                                    else if (filterType == 1) //"Sub" filter type
                                    {
                                        byte leftR = 0;
                                        byte leftG = 0;
                                        byte leftB = 0;
                                        byte leftA = 0;

                                        if (x > 0)
                                        {
                                            leftR = pixels[x - 1, y].R;
                                            leftG = pixels[x - 1, y].G;
                                            leftB = pixels[x - 1, y].B;
                                            leftA = pixels[x - 1, y].A;
                                        }

                                        byte paletteIndex = afterInflateBytes[pixelOffset];

                                        byte origR = paletteData[paletteIndex * 3];
                                        byte origG = paletteData[paletteIndex * 3 + 1];
                                        byte origB = paletteData[paletteIndex * 3 + 2];
                                        byte origA = 0;

                                        byte newR = Convert.ToByte((origR + leftR)%256);
                                        byte newG = Convert.ToByte((origG + leftG)%256);
                                        byte newB = Convert.ToByte((origB + leftB)%256);
                                        byte newA = Convert.ToByte((origA + leftA)%256);

                                        pixels[x, y].R = newR;
                                        pixels[x, y].G = newG;
                                        pixels[x, y].B = newB;
                                        pixels[x, y].A = newA;


                                    }
                                    else if (filterType == 2) //"Up" filter type
                                    {
                                        byte leftR = 0;
                                        byte leftG = 0;
                                        byte leftB = 0;
                                        byte leftA = 0;

                                        if (y > 0)
                                        {
                                            leftR = pixels[x, y - 1].R;
                                            leftG = pixels[x, y - 1].G;
                                            leftB = pixels[x, y - 1].B;
                                            leftA = pixels[x, y - 1].A;
                                        }

                                        byte paletteIndex = afterInflateBytes[pixelOffset];

                                        byte origR = paletteData[paletteIndex * 3];
                                        byte origG = paletteData[paletteIndex * 3 + 1];
                                        byte origB = paletteData[paletteIndex * 3 + 2];
                                        byte origA = 0;

                                        byte newR = Convert.ToByte((origR + leftR) % 256);
                                        byte newG = Convert.ToByte((origG + leftG) % 256);
                                        byte newB = Convert.ToByte((origB + leftB) % 256);
                                        byte newA = Convert.ToByte((origA + leftA) % 256);

                                        pixels[x, y].R = newR;
                                        pixels[x, y].G = newG;
                                        pixels[x, y].B = newB;
                                        pixels[x, y].A = newA;
                                    }
                                    else if (filterType == 3) //"Average" filter type
                                    {
                                        int leftR = 0;
                                        int leftG = 0;
                                        int leftB = 0;
                                        int leftA = 0;

                                        int upR = 0;
                                        int upG = 0;
                                        int upB = 0;
                                        int upA = 0;

                                        if (x > 0)
                                        {
                                            leftR = pixels[x - 1, y].R;
                                            leftG = pixels[x - 1, y].G;
                                            leftB = pixels[x - 1, y].B;
                                            leftA = pixels[x - 1, y].A;
                                        }
                                        if (y > 0)
                                        {
                                            upR = pixels[x, y - 1].R;
                                            upG = pixels[x, y - 1].G;
                                            upB = pixels[x, y - 1].B;
                                            upA = pixels[x, y - 1].A;
                                        }

                                        byte paletteIndex = afterInflateBytes[pixelOffset];

                                        byte origR = paletteData[paletteIndex * 3];
                                        byte origG = paletteData[paletteIndex * 3 + 1];
                                        byte origB = paletteData[paletteIndex * 3 + 2];
                                        byte origA = 0;

                                        byte newR = Convert.ToByte((origR + ((leftR + upR) / 2))%256);
                                        byte newG = Convert.ToByte((origG + ((leftG + upG) / 2))%256);
                                        byte newB = Convert.ToByte((origB + ((leftB + upB) / 2))%256);
                                        byte newA = Convert.ToByte((origA + ((leftA + upA) / 2))%256);

                                        pixels[x, y].R = newR;
                                        pixels[x, y].G = newG;
                                        pixels[x, y].B = newB;
                                        pixels[x, y].A = newA;
                                    }
                                    else if (filterType == 4) //"Paeth" filter type
                                    {
                                        byte leftR = 0;
                                        byte leftG = 0;
                                        byte leftB = 0;
                                        byte leftA = 0;

                                        byte upR = 0;
                                        byte upG = 0;
                                        byte upB = 0;
                                        byte upA = 0;

                                        byte upLeftR = 0;
                                        byte upLeftG = 0;
                                        byte upLeftB = 0;
                                        byte upLeftA = 0;



                                        byte paletteIndex = afterInflateBytes[pixelOffset];

                                        byte origR = paletteData[paletteIndex * 3];
                                        byte origG = paletteData[paletteIndex * 3 + 1];
                                        byte origB = paletteData[paletteIndex * 3 + 2];
                                        byte origA = 0;



                                        if (x > 0)
                                        {
                                            leftR = pixels[x - 1, y].R;
                                            leftG = pixels[x - 1, y].G;
                                            leftB = pixels[x - 1, y].B;
                                            leftA = pixels[x - 1, y].A;
                                        }
                                        if (y > 0)
                                        {
                                            upR = pixels[x, y - 1].R;
                                            upG = pixels[x, y - 1].G;
                                            upB = pixels[x, y - 1].B;
                                            upA = pixels[x, y - 1].A;
                                        }
                                        if (x > 0 && y > 0)
                                        {
                                            upLeftR = pixels[x - 1, y - 1].R;
                                            upLeftG = pixels[x - 1, y - 1].G;
                                            upLeftB = pixels[x - 1, y - 1].B;
                                            upLeftA = pixels[x - 1, y - 1].A;
                                        }

                                        byte newR = Convert.ToByte((origR + PaethPredictor(leftR, upR, upLeftR))%256);
                                        byte newG = Convert.ToByte((origG + PaethPredictor(leftG, upG, upLeftG))%256);
                                        byte newB = Convert.ToByte((origB + PaethPredictor(leftB, upB, upLeftB))%256);
                                        byte newA = Convert.ToByte((origA + PaethPredictor(leftA, upA, upLeftA))%256);

                                        pixels[x, y].R = newR;
                                        pixels[x, y].G = newG;
                                        pixels[x, y].B = newB;
                                        pixels[x, y].A = newA;


                                    }





                                }



                                else if (colorType == 6)
                                {
                                    if (filterType == 0) //"None" filter type
                                    {

                                        // With no filter, the four stored bytes are the channels
                                        // in R, G, B, A order.
                                        pixels[x, y].R = afterInflateBytes[pixelOffset];
                                        pixels[x, y].G = afterInflateBytes[pixelOffset + 1];
                                        pixels[x, y].B = afterInflateBytes[pixelOffset + 2];
                                        pixels[x, y].A = afterInflateBytes[pixelOffset + 3];

                                    }
                                    else if (filterType == 1) //"Sub" filter type
                                    {
                                        // Sub adds the same channel of the left pixel, already
                                        // decoded in this row, and the first column uses 0.
                                        // Working per pixel matches PNG's per-byte rule here
                                        // because, with 4 bytes per pixel, the byte four positions
                                        // back is the same channel of the previous pixel. Sums
                                        // wrap modulo 256; for example, 200 + 100 gives 44.
                                        byte leftR = 0;
                                        byte leftG = 0;
                                        byte leftB = 0;
                                        byte leftA = 0;

                                        if (x > 0)
                                        {
                                            leftR = pixels[x - 1, y].R;
                                            leftG = pixels[x - 1, y].G;
                                            leftB = pixels[x - 1, y].B;
                                            leftA = pixels[x - 1, y].A;
                                        }

                                        byte origR = afterInflateBytes[pixelOffset];
                                        byte origG = afterInflateBytes[pixelOffset + 1];
                                        byte origB = afterInflateBytes[pixelOffset + 2];
                                        byte origA = afterInflateBytes[pixelOffset + 3];

                                        byte newR = Convert.ToByte((origR + leftR)%256);
                                        byte newG = Convert.ToByte((origG + leftG)%256);
                                        byte newB = Convert.ToByte((origB + leftB)%256);
                                        byte newA = Convert.ToByte((origA + leftA)%256);

                                        pixels[x, y].R = newR;
                                        pixels[x, y].G = newG;
                                        pixels[x, y].B = newB;
                                        pixels[x, y].A = newA;


                                    }
                                    else if (filterType == 2) //"Up" filter type
                                    {
                                        // Up adds the channel of the decoded pixel in the previous
                                        // row, and the top row uses 0; the variables named left
                                        // hold the upper pixel here.
                                        byte leftR = 0;
                                        byte leftG = 0;
                                        byte leftB = 0;
                                        byte leftA = 0;

                                        if (y > 0)
                                        {
                                            leftR = pixels[x, y - 1].R;
                                            leftG = pixels[x, y - 1].G;
                                            leftB = pixels[x, y - 1].B;
                                            leftA = pixels[x, y - 1].A;
                                        }

                                        byte origR = afterInflateBytes[pixelOffset];
                                        byte origG = afterInflateBytes[pixelOffset + 1];
                                        byte origB = afterInflateBytes[pixelOffset + 2];
                                        byte origA = afterInflateBytes[pixelOffset + 3];

                                        byte newR = Convert.ToByte((origR + leftR)%256);
                                        byte newG = Convert.ToByte((origG + leftG)%256);
                                        byte newB = Convert.ToByte((origB + leftB)%256);
                                        byte newA = Convert.ToByte((origA + leftA)%256);

                                        pixels[x, y].R = newR;
                                        pixels[x, y].G = newG;
                                        pixels[x, y].B = newB;
                                        pixels[x, y].A = newA;
                                    }
                                    else if (filterType == 3) //"Average" filter type
                                    {
                                        // Average adds the floor of the mean of left and up; for
                                        // example, left 7 and up 10 give 8. These are ints so the
                                        // sum of two bytes cannot wrap before halving.
                                        int leftR = 0;
                                        int leftG = 0;
                                        int leftB = 0;
                                        int leftA = 0;

                                        int upR = 0;
                                        int upG = 0;
                                        int upB = 0;
                                        int upA = 0;

                                        if (x > 0)
                                        {
                                            leftR = pixels[x - 1, y].R;
                                            leftG = pixels[x - 1, y].G;
                                            leftB = pixels[x - 1, y].B;
                                            leftA = pixels[x - 1, y].A;
                                        }
                                        if (y > 0)
                                        {
                                            upR = pixels[x, y - 1].R;
                                            upG = pixels[x, y - 1].G;
                                            upB = pixels[x, y - 1].B;
                                            upA = pixels[x, y - 1].A;
                                        }

                                        byte origR = afterInflateBytes[pixelOffset];
                                        byte origG = afterInflateBytes[pixelOffset + 1];
                                        byte origB = afterInflateBytes[pixelOffset + 2];
                                        byte origA = afterInflateBytes[pixelOffset + 3];

                                        byte newR = Convert.ToByte((origR + ((leftR + upR) / 2))%256);
                                        byte newG = Convert.ToByte((origG + ((leftG + upG) / 2))%256);
                                        byte newB = Convert.ToByte((origB + ((leftB + upB) / 2))%256);
                                        byte newA = Convert.ToByte((origA + ((leftA + upA) / 2))%256);

                                        pixels[x, y].R = newR;
                                        pixels[x, y].G = newG;
                                        pixels[x, y].B = newB;
                                        pixels[x, y].A = newA;
                                    }
                                    else if (filterType == 4) //"Paeth" filter type
                                    {
                                        // Paeth adds, per channel, whichever of left, up and
                                        // upper-left PaethPredictor picks; neighbours outside the
                                        // image count as 0.
                                        byte leftR = 0;
                                        byte leftG = 0;
                                        byte leftB = 0;
                                        byte leftA = 0;

                                        byte upR = 0;
                                        byte upG = 0;
                                        byte upB = 0;
                                        byte upA = 0;

                                        byte upLeftR = 0;
                                        byte upLeftG = 0;
                                        byte upLeftB = 0;
                                        byte upLeftA = 0;



                                        byte origR = afterInflateBytes[pixelOffset];
                                        byte origG = afterInflateBytes[pixelOffset + 1];
                                        byte origB = afterInflateBytes[pixelOffset + 2];
                                        byte origA = afterInflateBytes[pixelOffset + 3];

                                        if (x > 0)
                                        {
                                            leftR = pixels[x - 1, y].R;
                                            leftG = pixels[x - 1, y].G;
                                            leftB = pixels[x - 1, y].B;
                                            leftA = pixels[x - 1, y].A;
                                        }
                                        if (y > 0)
                                        {
                                            upR = pixels[x, y - 1].R;
                                            upG = pixels[x, y - 1].G;
                                            upB = pixels[x, y - 1].B;
                                            upA = pixels[x, y - 1].A;
                                        }
                                        if (x > 0 && y > 0)
                                        {
                                            upLeftR = pixels[x - 1, y - 1].R;
                                            upLeftG = pixels[x - 1, y - 1].G;
                                            upLeftB = pixels[x - 1, y - 1].B;
                                            upLeftA = pixels[x - 1, y - 1].A;
                                        }

                                        byte newR = Convert.ToByte((origR + PaethPredictor(leftR, upR, upLeftR))%256);
                                        byte newG = Convert.ToByte((origG + PaethPredictor(leftG, upG, upLeftG))%256);
                                        byte newB = Convert.ToByte((origB + PaethPredictor(leftB, upB, upLeftB))%256);
                                        byte newA = Convert.ToByte((origA + PaethPredictor(leftA, upA, upLeftA))%256);

                                        pixels[x, y].R = newR;
                                        pixels[x, y].G = newG;
                                        pixels[x, y].B = newB;
                                        pixels[x, y].A = newA;


                                    }
                                }
                            }
                        }

                    }


                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Computes p = a + b - c and returns the neighbour nearest to it, preferring a, then b,
        /// then c on ties. For example, a = 10, b = 20, c = 15 gives p = 15 and distances 5, 5, 0,
        /// so it returns 15. The arithmetic is done in int, so p may fall outside 0..255 without
        /// wrapping.
        /// </summary>
        private byte PaethPredictor(byte a, byte b, byte c)
        {
            int p = a + b - c;
            int pa = Math.Abs(p - a);
            int pb = Math.Abs(p - b);
            int pc = Math.Abs(p - c);

            if (pa <= pb && pa <= pc)
                return a;
            else if (pb <= pc)
                return b;
            else
                return c;
        }

        /// <summary>
        /// Undoes the per-row filter on one-byte palette indices in place and marks each such row
        /// as filter type 0.
        /// </summary>
        private void UnfilterIndexRows(byte[] data)
        {
            // Each row is one filter byte plus one index byte per pixel. Rows run top to bottom,
            // so the row above is already unfiltered when its bytes are read as b and c.
            int stride = imageWidth + 1;
            for (int y = 0; y < imageHeight; y++)
            {
                int rowStart = y * stride;
                byte filterType = data[rowStart];
                // Rows with filter 0 need no work, and rows with a filter byte above 4 are left
                // entirely as they are.
                if (filterType < 1 || filterType > 4)
                    continue;
                for (int x = 0; x < imageWidth; x++)
                {
                    int i = rowStart + 1 + x;
                    // a, b and c are the unfiltered bytes to the left, above and above-left, and
                    // positions off the image count as 0. a is already unfiltered because x
                    // increases along the row.
                    byte a = x > 0 ? data[i - 1] : (byte)0;
                    byte b = y > 0 ? data[i - stride] : (byte)0;
                    byte c = x > 0 && y > 0 ? data[i - stride - 1] : (byte)0;
                    // For example, with filter 1, stored index bytes 5, 3 become 5, 8.
                    int predictor = filterType == 1 ? a : filterType == 2 ? b : filterType == 3 ? (a + b) / 2 : PaethPredictor(a, b, c);
                    data[i] = (byte)((data[i] + predictor) % 256);
                }
                // Resetting the filter byte to 0 sends the row through the no-filter branch in
                // LoadFromStream, so the filter is not applied twice.
                data[rowStart] = 0;
            }
        }



    }
}
