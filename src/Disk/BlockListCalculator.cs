/*
 * Splits a file stream into fixed-size blocks and records each block's MD5 hash as lowercase hex
 * in blockLists, in file order. Calculate reads the stream once from its current position and
 * closes it when done.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;

namespace CloudBox.Disk
{
    class BlockListCalculator
    {
        long blockSize;
        FileStream fileStream;
        public List<string> blockLists = new List<string>();

        public BlockListCalculator(FileStream fileStream, long blockSize)
        {
            if (blockSize <= 0)
            {
                throw new System.ArgumentException(blockSize + " is not valid");
            }
            this.fileStream = fileStream;
            this.blockSize = blockSize;
        }

        public void Calculate()
        {
            try
            {
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] buf = new byte[4096];
                int total = 0;
                int read = 0;
                // Each read is capped at what remains of the current block, so total never passes
                // blockSize. For example, with blockSize 10000 the reads are 4096, 4096, then
                // 1808.
                while ((read = fileStream.Read(buf, 0, System.Math.Min(buf.Length, (int)blockSize - total))) > 0)
                {
                    total += read;
                    if (total < blockSize)// 满足不了一个块
                    {
                        md5.TransformBlock(buf, 0, read, null, 0);
                    }
                    else
                    {
                        // The block is full: its hash is finished, recorded, and a new hasher
                        // begins the next block.
                        md5.TransformFinalBlock(buf, 0, read);
                        blockLists.Add(GetStringForByte(md5.Hash));
                        total = 0;
                        md5 = new MD5CryptoServiceProvider();
                    }
                }
                if (total > 0) // 剩下一个小于blockSize的块
                {
                    // The bytes of the partial last block were already fed in, so only finalizing
                    // is left. A 25000-byte file with blockSize 10000 yields three hashes; an
                    // empty file yields none.
                    md5.TransformFinalBlock(buf, 0, 0);
                    blockLists.Add(GetStringForByte(md5.Hash));
                }

            }
            catch (System.Exception exception)
            {
                throw exception;
            }
            finally
            {
                if (fileStream != null)
                {
                    // The stream is closed even when hashing fails, so the caller cannot reuse it
                    // afterwards.
                    fileStream.Close();
                }
            }
        }

        string GetStringForByte(byte[] retVal)
        {
            string result = "";
            if (retVal != null && retVal.Length > 0)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    // "x2" writes each byte as two lowercase hex digits, so an MD5 hash becomes 32
                    // characters.
                    sb.Append(retVal[i].ToString("x2"));
                }
                result = sb.ToString();
            }
            return result;
        }
    }
}
