/*
 * Reads a list of WAV files as one continuous recording and hands it out as fixed-size byte
 * buffers. The constructor reads each file's header to add up the total duration, works out a
 * start and end second from the read mode and the tick range, and allocates two buffers. GetData
 * walks the files in order: it skips those that end before the start, seeks into the first file it
 * needs, and yields buffers until the end second. Bytes left at the end of one file are carried
 * over to fill the next buffer. Progress compares readedSec, which GetData advances, with the end
 * second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Project;

namespace VenusCore.Gears.Calculations.Actions
{
    /// <summary>
    /// WAVを読み取り、一つのBYTE配列を出力するアクション
    /// </summary>
    public class WavReadAction : IDisposable
    {
        #region メンバー変数

        /// <summary>
        /// 読込みモード時間
        /// </summary>
        public const double READMODE_SEC = 300;
        
        /// <summary>
        /// バッファー１
        /// </summary>
        byte[] buff01;

        /// <summary>
        /// バッファー２
        /// </summary>
        byte[] buff02;

        /// <summary>
        /// バッファー交互判別子
        /// </summary>
        bool buffSwitch;

        /// <summary>
        /// wavファイル・リスト
        /// </summary>
        IEnumerable<string> files;

        /// <summary>
        /// 合計秒数
        /// </summary>
        double totalSec;

        /// <summary>
        /// 読込済秒数
        /// </summary>
        double readedSec;

        /// <summary>
        /// 読込モード
        /// </summary>
        ReadMode readmode;

        /// <summary>
        /// 実質的な開始秒
        /// </summary>
        double startSec;

        /// <summary>
        /// 実質的な終了秒
        /// </summary>
        double endSec;

        #endregion

        #region メソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="files">読込wavリスト</param>
        /// <param name="buffSize">バッファサイズ</param>
        /// <param name="startTicks">読込開始位置Ticks</param>
        /// <param name="endTicks">読込終了位置Ticks</param>
        /// <param name="mode">読込モード</param>
        public WavReadAction(IEnumerable<string> files, int buffSize, long startTicks, long endTicks, ReadMode mode)
        {
            this.readmode = mode;

            // wavファイル・リスト入れる
            this.files = files;

            // 全体秒数
            totalSec = 0;
            readedSec = 0;
            // Each file's header is read here only to add up durations; GetData opens every file
            // again.
            foreach (var file in files)
            {
                using (WavFileReader reader = new WavFileReader(file))
                {
                    reader.ReadHeader();

                    totalSec += reader.TotalTime;
                }
            }

            // 全体が300Secメソッド以下の場合はReadMode.Allに
            if (totalSec <= READMODE_SEC)
            {
                // At 300 seconds or less, a Tail start of totalSec - 300 would be negative, so All
                // is forced and the window runs from 0 to totalSec.
                this.readmode = ReadMode.All;
            }

            // 開始位置の決定
            double startPos =  (this.readmode == ReadMode.Tail ? totalSec - READMODE_SEC : 0);

            // 終了位置の決定
            double endPos = (this.readmode == ReadMode.Head ? READMODE_SEC : totalSec);

            // 実質的な開始位置
            startSec = startPos + (startTicks / 10000000.0);
            // Ticks are 100-nanosecond units, hence the division by 10,000,000, and both ends are
            // offsets from the window start. Example: 1000 s in total in Tail mode gives startPos
            // 700, and startTicks 0 with endTicks 3,000,000,000 gives startSec 700 and endSec
            // 1000. Only the end is clamped, to endPos.
            endSec = startPos + (endTicks / 10000000.0);

            // 不正開始終了位置補正
            if (endSec > endPos) { endSec = endPos; }

            // バッファ初期化
            buff01 = new byte[buffSize];
            buff02 = new byte[buffSize];
        }

        /// <summary>
        /// セカンド単位でWAVを読み込みます
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Output<byte[]>> GetData()
        {
            // rem holds bytes from the end of one file that wait to be completed by the next file;
            // passedSec is the total length of the files already passed, so a file-local second is
            // readedSec - passedSec.
            byte[] rem = new byte[0];
            double passedSec = 0;
            double hasReadSec;
            // 読込済秒数の初期化
            readedSec = startSec;

            // 関連ファイル毎の処理ループ
            foreach (var wavPath in files)
            {
                // wav読み込み管理クラス
                using (WavFileReader reader = new WavFileReader(wavPath))
                {
                    // ヘッダの読み込み
                    reader.ReadHeader();

                    // 今回のファイルの秒数
                    hasReadSec = reader.TotalTime;

                    // 実質的な開始位置より前のファイルは読まない
                    if (passedSec + hasReadSec < startSec)
                    {
                        // The whole file ends before startSec, so only its length is added and it
                        // is not read.
                        passedSec += hasReadSec;
                        continue;
                    }

                    // 今回のファイルの読み込み開始位置
                    long startpos = reader.CalcPosition(this.readedSec - passedSec, true);
                    // For the first file this seeks to startSec; after a carried remainder,
                    // readedSec is about the previous files' total, so this file is read from
                    // about its start.
                    reader.SetPosition(startpos);

                    // 今回のファイルの読み込み終了位置
                    long endPos = reader.CalcPosition(endSec - passedSec, false);

                    // wav End of fileまで繰り返し
                    while (!reader.IsEOF && reader.GetPosition() < endPos)
                    {
                        // 実質的な終了位置の処理を問い合わせる
                        var ramainBuffSize = (endPos - reader.GetPosition());

                        // バッファ入替
                        var useBuff = GetBuff();

                        // 今回の読込開始位置から、バッファサイズ分読み取る
                        var buffSize = useBuff.Length - rem.Length;
                        // Only as many bytes as leave room for the carried remainder are read.
                        int length = reader.Read(useBuff, buffSize);
                        // The remainder goes first and Take trims the result to the buffer length;
                        // ToArray creates a new array, so the yielded data is not the pooled
                        // buffer itself.
                        useBuff = rem.Concat(useBuff).Take(useBuff.Length).ToArray();
                        length += rem.Length; // NOTE: 終了位置判定より前にしておく事

                        // 最終バッファ判定
                        if (length < useBuff.Length &&
                           passedSec + reader.GetSecond() < endSec && reader.IsEOF)
                        {
                            // A short read at end of file before endSec: the bytes are kept in rem
                            // and the loop leaves this file, so the next file fills the rest of
                            // the same buffer.
                            rem = new byte[length];
                            Buffer.BlockCopy(useBuff, 0, rem, 0, length);
                            this.readedSec = passedSec + reader.GetSecond();
                            break;
                        }

                        // 実質的な終了位置判定
                        if (length > ramainBuffSize && rem.Length == 0)
                        {
                            // Bytes read past endPos are handed back by moving the reader back.
                            // Example: 1000 bytes left and 4096 read gives a 3096-byte step back
                            // and a length of 1000. This step is skipped when a remainder was
                            // joined.
                            var falseReadSize = length - ramainBuffSize;
                            reader.SetPosition(reader.GetPosition()-falseReadSize);
                            length = (int)ramainBuffSize;
                        }

                        rem = new byte[0];

                        // 実質的な読込済秒数
                        readedSec = passedSec + reader.GetSecond();

                        // size counts the valid bytes, and data can be longer.
                        yield return new Output<byte[]>() { data = useBuff, size = length };
                    }

                    // 読込済ファイルの秒数
                    passedSec = passedSec + hasReadSec;

                    if (this.readedSec >= this.endSec || passedSec >= this.endSec)
                    { 
                        break;
                    }
                }
            }
            // foreach()~nextでEnumeratorのDisposeが呼ばれます。
        }

        /// <summary>
        /// アルファップ用の疑似バッファです
        /// </summary>
        /// <returns></returns>
        private byte[] GetBuff()
        {
            // バッファ入替
            buffSwitch = !buffSwitch;

            // 毎回BYTE[]を作って渡してた時の仕様を残しとくためにそこそこのバッファを作る
            return buffSwitch ? buff01 : buff02;
        }

        #endregion

        /// <summary>
        /// IDisposable
        /// </summary>
        public void Dispose()
        {
            buff01 = buff02 = null;
        }

        /// <summary>
        /// 読込進捗
        /// </summary>
        public double Progress
        {
            get
            {
                // This reduces to readedSec / endSec; for example, readedSec 850 with endSec 1000
                // gives 0.85.
                return readedSec / (totalSec - (totalSec - endSec));
            }
        }
    }
}
