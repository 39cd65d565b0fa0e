using System;
using System.IO;

namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// オフセット制御機能付管理ストリーム
    /// </summary>
    public class OffsetStream : Stream
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OffsetStream(Stream baseStream, long offset)
        {
            this.BaseStream = baseStream;
            this.Offset = offset;
        }

        /// <summary>
        /// ストリーム位置設定
        /// </summary>
        /// <param name="offset"></param>
        public void SetOffsetPosition(long offset)
        {
            // Also moves the base stream to the new start, so the relative position becomes 0.
            this.Offset = offset;
            this.BaseStream.Position = this.Offset;
        }

        /// <summary>
        /// ひ　ひひ　ひひひ
        /// </summary>
        public override bool CanRead
        {
            get
            {
                return this.BaseStream.CanRead;
            }
        }

        /// <summary>
        /// ひ　ひひ　ひひひ
        /// </summary>
        public override bool CanSeek
        {
            get
            {
                return this.BaseStream.CanSeek;
            }
        }

        /// <summary>
        /// ひ　ひひ　ひひひ
        /// </summary>
        public override bool CanWrite
        {
            get
            {
                return this.BaseStream.CanWrite;
            }
        }

        /// <summary>
        /// ひひ　ひひひひ
        /// </summary>
        public override void Flush()
        {
            this.BaseStream.Flush();
        }

        /// <summary>
        /// ひひひひ(ひひひひひひ)
        /// </summary>
        public override long Length
        {
            // Length excludes the leading Offset bytes.
            get { return BaseStream.Length - this.Offset; }
        }

        /// <summary>
        /// ひひひ(ひひひひひひ)
        /// </summary>
        public override long Position
        {
            get
            {
                return this.BaseStream.Position - this.Offset;
            }
            set
            {
                // Relative value converted to an absolute position, for example 100 with Offset 44
                // gives 144.
                var trPos = value + this.Offset;
                // Positions past the end of the base stream are rejected; negative relative values
                // are not checked here.
                if (trPos > this.BaseStream.Length)
                {
                    throw new ArgumentOutOfRangeException();
                }
                // The base stream is only moved when the position actually changes.
                if (this.BaseStream.Position != trPos)
                {
                    this.BaseStream.Position = trPos;
                }
            }
        }

        /// <summary>
        /// ひひひひ
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            // Rejects reads while the base stream sits before the offset region.
            if (this.Position < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            return this.BaseStream.Read(buffer, offset, count);
        }

        /// <summary>
        /// ひひひ
        /// </summary>
        public override long Seek(long offset, SeekOrigin origin)
        {
            // Only Begin is translated by Offset; Current and End pass through, and the returned
            // value is the position relative to Offset.
            var baseOffset = origin == SeekOrigin.Begin ? offset + this.Offset : offset;
            return this.BaseStream.Seek(baseOffset, origin) - this.Offset;
        }

        /// <summary>
        /// ひひひひひひひひ（ひひひひひひひ）
        /// </summary>
        public override void SetLength(long value)
        {
            // The requested relative length is converted to an absolute base length.
            this.BaseStream.SetLength(value + this.Offset);
        }

        /// <summary>
        /// ひひひひ
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            // Rejects writes while the base stream sits before the offset region.
            if (this.Position < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            this.BaseStream.Write(buffer, offset, count);
        }

        public Stream BaseStream { get; private set; }

        public long Offset { get; private set; }
    }
}
