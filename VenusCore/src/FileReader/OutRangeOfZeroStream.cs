/*
 * Wraps a readable stream and gives it a virtual position that may be negative. Reads that start
 * before zero fill the buffer with zero bytes up to position 0 and then continue with real data,
 * so callers can read windows that begin before the file does. Reads at or past the base length
 * return 0. The position can only be moved through the Position property, because Seek and Write
 * throw.
 */
using System;
using System.IO;
using System.Linq;

namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// ファイルストリームを拡張して領域外の場合0を返すようにしたストリームです。
    /// </summary>
    public class OutRangeOfZeroStream : Stream
    {
        // 仮想Position
        private long virtualPosition;

        /// <summary>
        /// ベースストリームを獲得します。
        /// </summary>
        public Stream BaseStream { get; private set; }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="stream">ストリーム。</param>
        public OutRangeOfZeroStream(Stream stream)
        {
            this.BaseStream = stream;
            // The virtual position starts where the wrapped stream currently stands.
            this.virtualPosition = this.BaseStream.Position;
        }

        public override bool CanRead
        {
            get { return this.BaseStream.CanRead; }
        }

        public override bool CanSeek
        {
            get { return this.BaseStream.CanSeek; }
        }

        public override bool CanWrite
        {
            get { return this.BaseStream.CanWrite; }
        }

        public override void Flush()
        {
            this.BaseStream.Flush();
        }

        public override long Length
        {
            get { return this.BaseStream.Length; }
        }

        /// <summary>
        /// Positionの範囲を外れた場合0を返すようにプロパティをオーバーライド。
        /// </summary>
        public override long Position
        {
            get
            {
                return this.virtualPosition;
            }
            set
            {
                // The virtual value is always stored, but the base stream moves only when the
                // value lies in 0..Length and differs from its current position; negative
                // positions leave the base stream where it is.
                this.virtualPosition = value;
                if(0 <= this.virtualPosition
                    && this.virtualPosition <= this.Length
                    && this.BaseStream.Position != value)
                {
                    this.BaseStream.Position = value;
                }
            }
        }

        /// <summary>
        /// Positionの範囲を外れた場合0を返すように実装。
        /// </summary>
        /// <param name="buffer">格納される配列。</param>
        /// <param name="offset">格納位置。</param>
        /// <param name="count">読み込むサイズ。</param>
        /// <returns>読み込んだサイズ。</returns>
        public override int Read(byte[] buffer, int offset, int count)
        {
            // 読み込むサイズが0の場合は0を返す。
            if(count == 0){
                // This is also where the recursive reads below stop once the request has been
                // filled.
                return 0;
            }

            // 0より小さい場合
            if(this.Position < 0)
            {
                // Zero bytes are emitted up to position 0 or up to count, whichever is smaller.
                // For example, with Position -3 and count 10, three zeros are copied, Position
                // becomes 0, and the recursive call reads the other 7 bytes from the base stream,
                // giving 10.
                int ToZeroCount = (int)Math.Abs(this.Position);
                int min = Math.Min(ToZeroCount, count);
                byte[] zeroArray = Enumerable.Repeat((byte)0, min).ToArray();
                Buffer.BlockCopy(zeroArray, 0, buffer, offset, min);
                this.Position += min;
                int x = this.Read(
                    buffer,
                    offset + min,
                    count - min);
                return min + x;
            }
            // 通常の場合
            else if(0 <= this.Position && this.Position < this.BaseStream.Length)
            {
                // The request is capped at the base length, so a read crossing the end returns
                // only the bytes that exist.
                var maxPos = Math.Min(this.Position + count, this.BaseStream.Length);
                var y = this.BaseStream.Read(
                            buffer,
                            offset,
                            (int)(maxPos - this.Position));
                this.Position += y;

                // バッファに格納しきれていない場合
                var x = this.Read(
                        buffer,
                        offset + y,
                        count - y);
                return y + x;
            }
            // 範囲外で0を指定したい場合
            else if(this.BaseStream.Length <= this.Position)
            {
                // At or past the end nothing is read; no zero padding is added after the data.
                return 0;
            }
            return 0;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            // Seeking is not supported; set Position instead.
            throw new NotSupportedException();
        }
		
        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// ストリームの長さを設定する。
        /// </summary>
        /// <param name="value">長さ。</param>
        public override void SetLength(long value)
        {
            // The wrapper keeps no length of its own, so resizing goes to the base stream.
            this.BaseStream.SetLength(value);
        }
    }
}
