/*
 * Runs an FFT calculation over one channel and stores the result as cache files. One file holds
 * the raw spectrum per frame, and eight level files hold the same spectra after passing through
 * MbkFilter stages. An info file stores the aligned time range, the ratio and the frequency axis.
 * MakeData builds the cache only when ExistsCache says it is missing, and GetData reads one level
 * file back frame by frame. The shared headInfo must be loaded by ReadInfo or filled by MakeCache
 * before reading. AdjustCalcRange and PointInRange snap arbitrary time ranges onto the frame grid
 * of that stored range.
 */
using Haskellable.Code;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Data
{
    /// <summary>
    /// 1/3オクターブバンド周波数解析に用いられます。
    /// </summary>
    public class FFTData : CalcData3D
    {
        /// <summary>
        /// Returns whatever the last ReadInfo or MakeCache put into headInfo, so it follows the
        /// info file currently loaded for this channel.
        /// </summary>
        public double[] Freq { get { return headInfo.Freq; } }


        /// <summary>
        /// MBK 周波数解析結果の記録キャッシュ名書式
        /// </summary>
        public const string MBK_CACHE_NAME_FORMAT = "{0:d2}mbk{1:d2}.spec.cache";

        /// <summary>
        /// MBK 周波数解析結果の説明情報ファイル名書式
        /// </summary>
        public const string MBK_INFO_NAME_FORMAT = "{0:d2}mbk.spec.info";

        /// <summary>
        /// FFTキャッシュ名書式
        /// </summary>
        public const string FFT_CACHE_NAME_FORMAT = "{0:d2}fft.cache";


        /// <summary>
        /// 呼び出し元から各種データを受け取ます。
        /// </summary>
        /// <param name="prm"></param>
        public FFTData(ICalcParameter prm) : base(prm)
        {
            // ノイズデータ＆キャッシュ格納用構造体の初期化
            ReadInfo(MBK_INFO_NAME_FORMAT);
        }

        /// <summary>
        /// Renames instead of deleting. Each predicate needs the two-digit channel prefix plus a
        /// suffix, so channel 3 matches "03mbk05.spec.cache", "03mbk.spec.info" and "03fft.cache",
        /// covering all eight level files, the info file and the raw FFT file.
        /// </summary>
        public override void Clear()
        {
            // キャッシュのリネーム
            prm.RenameCache(prm.HashName, new Func<string, bool>[] 
            { 
                // キャッシュ
                x => x.EndsWith("spec.cache") && x.StartsWith(string.Format("{0:d2}", prm.Ch)),
                // 説明
                x => x.EndsWith("spec.info") && x.StartsWith(string.Format("{0:d2}", prm.Ch)),
                // FFTキャッシュ
                x => x.EndsWith("fft.cache") && x.StartsWith( string.Format("{0:d2}",prm.Ch)) 
            });
        }

        /// <summary>
        /// データの説明情報を読み込む
        /// </summary>
        /// <returns>成功したか</returns>
        public override bool ReadHeader()
        {
            return ReadInfo(MBK_INFO_NAME_FORMAT);
        }

        /// <summary>
        /// 所定の期間でキャッシュが存在するか確認
        /// </summary>
        /// <param name="start">開始時間</param>
        /// <param name="end">終了時間</param>
        /// <returns>キャッシュが存在し所定の期間データを持っているならtrueそれ以外はfalse</returns>
        public override bool ExistsCache(long start, long end)
        {
            return ExistsCache(MBK_INFO_NAME_FORMAT, start, end);
        }

        /// <summary>
        /// データを生成する
        /// </summary>
        /// <param name="order">計算エンジンのパラメタ</param>
        /// <returns></returns>
        public override bool MakeData(ICalcOrder order)
        {
            // Reset first, so that a cancellation from an earlier run does not make this run
            // report failure.
            this.isCancel = false;
            // キャッシュが存在しない時は生成
            if (!ExistsCache(order.Start, order.End))
            {
                // ここでオクターブ番号を求めておく
                int okt;

                MbkFilter.GetMbkNo(prm.SamplingRate, order.Start, order.End, 1.0, out okt);

                // キャッシュフォルダがない場合に備えて作成する
                prm.GetCacheFolder(prm.HashName);

                // 作業用のフォルダを作成する
                string tempPath = prm.GetCacheFolder(prm.HashName) + "_Temp";

                // The work folder is the cache folder path with "_Temp" appended, and it is
                // created only when it does not already exist.
                if (!Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(tempPath))
                {
                    Microsoft.VisualBasic.FileIO.FileSystem.CreateDirectory(tempPath);
                }

                // 計算開始
                MakeCache(order);

                // キャンセルが可能な解析関数をきったことにする
                this.cancelAction = null;
                // 計算途中でキャンセルされたならfalseを返す
                if (this.isCancel) return false;
            }
            else // 生成しない場合は進捗を100%に
            {
                // 解析プログレスが半分で終わっている可能性があるので強制的に100%にする
                AddAnalyzeProgressTOCalcProgress();
            }
            // 処理中にキャンセルが入らなければ成功ステータスになっている
            return !this.isCancel;
        }

        /// <summary>
        /// キャッシュを生成する
        /// </summary>
        /// <param name="order">計測パラメタ</param>
        protected override void MakeCache(ICalcOrder order)
        {
            // Both event handlers registered below fire inside calc.Read, so all cache writing
            // finishes before calc and the writers are disposed.
            using (var calc = new CommonCalc(prm, CommonCalc.CalcConvetClass.FFTCalc))
            {
                calc.SetParam(prm);
                // While Read runs, an outside cancel reaches calc through this delegate. MakeData
                // clears it once MakeCache returns.
                cancelAction = () => calc.Cancel();
                // 解析のサンプルは先頭が0なのでそのまま
                var analyzeRange = Functions.AdjustAnalyzeRange(
                    prm.SamplingRate, prm.FrameLength, prm.OverlapLength, prm.WindowType, prm.MonitorSelectRange,
                    new SelectRange(order.Start, order.End));
                // The info file records the frame-aligned range rather than the raw order range.
                // It is written before any data, so readers later offset by this Head.
                headInfo.Head = analyzeRange.Start;
                headInfo.Tail = analyzeRange.End;
                headInfo.Ratio = calc.Ratio;
                headInfo.Freq = calc.Freq;
                WriteInfo(MBK_INFO_NAME_FORMAT);

                // オクターブフィルタの出力先を設定
                var outputMbkPaths = Enumerable.Range(0, 8)
                    .Select(x => prm.GetCachePath(string.Format(MBK_CACHE_NAME_FORMAT, prm.Ch, x), prm.HashName))
                    .ToArray();

                // FFTキャッシュの出力先を設定する fft.cache
                var fftpath = prm.GetCachePath(string.Format(FFT_CACHE_NAME_FORMAT, prm.Ch), prm.HashName);
                // One ratio per level, taken from SamplingRate / Ratio (for example 48000 / 1024 =
                // 46.875). Index 0 is shared with the raw FFT file.
                var mbkratios = MbkFilter.GetMbkRatio((double)prm.SamplingRate / calc.Ratio);
                // The raw FFT file uses bin indices 0 to FrameLength-1 as its frequency axis,
                // while the level files use calc.Freq.
                using (var fftWriter = new MbkFileStreamFreq(fftpath, analyzeRange.Start, mbkratios[0], Enumerable.Range(0, prm.FrameLength).Select(x => (double)x).ToArray(), prm.SamplingRate))
                using (var freqWriter = new MbkStreamFreqArray(outputMbkPaths, analyzeRange.Start, mbkratios, calc.Freq, prm.SamplingRate))
                {
                    {
                        // Indexed as mbk[frequency][level], with 8 levels whose block size comes
                        // from the level number. The filters live across all read events, so each
                        // one carries its state from frame to frame.
                        var mbk = Enumerable.Range(0, calc.Freq.Length)
                            .Select(f => Enumerable.Range(0, 8)
                                                   .Select(x => new MbkFilter(MbkFilter.GetBlockSize(x))).ToArray()
                            ).ToArray();

                        // FFT値を用いて、オクターブフィルタへ引き渡す
                        calc.SetReadedDataEvent((s, e) =>
                        {
                            OnAnalyzeProgress(calc.GetProgress()); // 解析プログレスを通知する
                            // Levels run in parallel. Iteration m touches only mbk[*][m] and
                            // freqWriter[m], so no filter or writer is shared between threads.
                            Parallel.For(0, outputMbkPaths.Length, m =>
                            {
                                // Each frequency's filter for level m returns its outputs for this
                                // frame. The output count is taken from the first frequency, and
                                // when it is 0 nothing is written for that level this time.
                                var octdatas = Enumerable.Range(0, e.Data.Length)
                                    .Select(x => mbk[x][m].Set(e.Data[x]))
                                    .ToArray();
                                var length = octdatas[0].Length;

                                // Written output by output. For each output i, every frequency is
                                // written in order, so with 3 frequencies and 2 outputs the order
                                // is f0[0], f1[0], f2[0], f0[1], f1[1], f2[1].
                                for (var i = 0; i < length; i++)
                                    for (var k = 0; k < octdatas.Length; k++)
                                        freqWriter[m].Write(octdatas[k][i]);
                                return;
                            });
                        });
                    }

                    // The second event delivers the spectra without filtering. They are written
                    // with the same time-major interleaving into the single raw FFT file.
                    calc.SetReadedSecondDataEvent((s, e) =>
                    {
                        // オクターブフィルタを通さないFFTデータを記録する
                        var length = e.Data[0].Length;
                        for (var i = 0; i < length; i++)
                            for (var k = 0; k < e.Data.Length; k++)
                                fftWriter.Write(e.Data[k][i]);
                        return;
                    });

                    // This changes the caller's order object: after MakeData its Start is the
                    // aligned start, not the requested one.
                    order.Start = analyzeRange.Start;   // 解析の開始時間を1/3オクターブの解析の開始時間に設定
                    calc.Read(order); // 処理開始
                }
            }
        }

        /// <summary>
        /// データを回収する
        /// </summary>
        /// <param name="lv">レベル</param>
        /// <param name="order">取得範囲</param>
        /// <param name="conv">取得した値を第一引数として呼ばれるブラックボックス</param>
        /// <returns>時間と取得できえた値</returns>
        public override IEnumerable<T> GetData<T>(int lv, ICalcOrder order, Func<long, double, double, T> conv)
        {
            // キャッシュパスを取得する
            var cachePath = prm.GetCachePath(string.Format(MBK_CACHE_NAME_FORMAT, prm.Ch, lv), prm.HashName);
            // Reloads headInfo so that Head matches the file being read. Because this is an
            // iterator, this line, the file open and the reads run only when enumeration starts,
            // and the file closes when the enumerator is disposed.
            ReadInfo(MBK_INFO_NAME_FORMAT);
            using (var reader = new MbkFileStreamFreq(cachePath))
            {
                reader.SetRange(order.Start, order.End, headInfo.Head);
                double freq;
                double la;
                // Reads until the reader returns false. Each record's time, frequency and value go
                // to conv, and progress is reported before every yield.
                for (long t; reader.Read(out t, out freq, out la); )
                {
                    OnCalcProgress(reader.GetProgress());
                    yield return conv(t, freq, la);
                }
            }
        }




        /// <summary>
        /// 期間内のポイントを取得
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public override long PointInRange(long s, long e)
        {
            // ヘッダーを読み込む
            ReadInfo(MBK_INFO_NAME_FORMAT);

            // 求める範囲を調整
            var selectRange = AdjustCalcRange(this.prm, new SelectRange(headInfo.Head, headInfo.Tail),
                new SelectRange(s, e));

            // 範囲がキャッシュ内にない時、処理を中止
            if (selectRange.Start < headInfo.Head ||
                headInfo.Tail < selectRange.End ||
                selectRange.Start > selectRange.End ||
                selectRange.IsZero)
                return 0;

            // Reached only when the adjusted range lies inside the cached Head..Tail, is not
            // reversed and is not zero. Every other case returns 0 points.
            return Functions.GetFrameNum(prm.FrameLength,
                prm.OverlapLength,
                prm.SamplingRate,
                prm.WindowType,
                prm.MonitorSelectRange,
                selectRange.Start,
                selectRange.End);
        }

        /// <summary>
        /// 1/3オクターブの期間開始、終了時間を実データ用に合わせる
        /// </summary>
        /// <param name="prm"></param>
        /// <param name="analyzeRange">キャッシュ時間</param>
        /// <param name="selectRange">可視領域</param>
        /// <returns></returns>
        public static SelectRange AdjustCalcRange(ICalcParameter prm, SelectRange analyzeRange, SelectRange selectRange)
        {
            // The stored range itself is realigned first, so the clamping below compares against
            // frame-aligned bounds.
            analyzeRange = Functions.AdjustAnalyzeRange(
                prm.SamplingRate, prm.FrameLength, prm.OverlapLength, prm.WindowType, prm.MonitorSelectRange, analyzeRange);

            var tempStart = selectRange.Start;
            long tempEnd = selectRange.End;

            // 開始
            if (tempStart <= analyzeRange.Start)
            {
                // A start at or before the analyzed start is clamped to it.
                tempStart = analyzeRange.Start;
            }
            else
            {
                var headTicks = Functions.GetFrameHead(prm.SamplingRate, prm.FrameLength, prm.OverlapLength); // ヘッダを引いた秒数
                // 最小値を取る
                var timespanindex = Functions.GetFrameIndex(prm.SamplingRate, prm.FrameLength, prm.OverlapLength, tempStart - analyzeRange.Start, false, true);
                // Otherwise the start is snapped to the frame grid, rounded away from zero. For
                // example, headTicks 10 and index 3 give analyzeRange.Start + 30.
                tempStart = analyzeRange.Start + (long)Math.Round(headTicks * timespanindex, 0, MidpointRounding.AwayFromZero);
            }

            // 終了
            if (analyzeRange.End <= tempEnd)
            {
                // An end at or after the analyzed end is clamped to it.
                tempEnd = analyzeRange.End;
            }
            else
            {
                var headTicks = Functions.GetFrameHead(prm.SamplingRate, prm.FrameLength, prm.OverlapLength); // ヘッダを引いた秒数
                var tailTicks = Functions.GetFrameTail(prm.SamplingRate, prm.FrameLength, prm.OverlapLength); // テイルを引いた秒数

                // The tail length is subtracted before taking the index, so the index points at
                // the last frame whose tail still fits before tempEnd.
                var endIndex2 = Functions.GetFrameIndex(prm.SamplingRate, prm.FrameLength, prm.OverlapLength,
                    (long)Math.Round((tempEnd - tailTicks), 0, MidpointRounding.AwayFromZero) - analyzeRange.Start, true, true);

                // With a positive index the end becomes start + head×index + tail; for example
                // headTicks 10, tailTicks 5 and index 4 give analyzeRange.Start + 45. An index of
                // 0 or less collapses the end onto tempStart, giving an empty range.
                tempEnd =
                            endIndex2.ToGuards()
                            .When(
                                (f => f > 0),
                                (f =>
                                {
                                    return analyzeRange.Start + (long)Math.Round((headTicks * f), 0, MidpointRounding.AwayFromZero) + (long)Math.Round(tailTicks, 0, MidpointRounding.AwayFromZero);
                                })
                            )
                            .Return(f => tempStart);
            }
            return new SelectRange(tempStart, tempEnd);
        }

        /// <summary>
        /// 所定の期間で１ポイント以上取得可能か確認
        /// </summary>
        /// <param name="s">開始時間</param>
        /// <param name="e">終了時間</param>
        /// <returns>キャッシュが存在し所定の期間で１ポイント以上取得可能ならtrueそれ以外はfalse</returns>
        public override bool ExistsPoint(long s, long e)
        {
            // Unlike PointInRange, this does not check the cache. It only counts frames that fit
            // in the raw s..e range.
            return Functions.GetFrameNum(prm.FrameLength,
                prm.OverlapLength,
                prm.SamplingRate,
                prm.WindowType,
                prm.MonitorSelectRange,
                s,
                e) > 0;
        }

        /// <summary>
        /// インスタンスの破棄. 
        /// </summary>
        public override void Dispose()
        {
        }

        /// <summary>
        /// 解析関数の比率を取得する
        /// </summary>
        public override double GetRatio()
        {
            // A fresh FFTCalc is created only to read the Ratio derived from the parameters; no
            // data is read.
            var calc = new FFTCalc();
            calc.SetParam(prm);
            return calc.Ratio;
        }

        /// <summary>
        /// 各Blockボリュームの実データに対するポイントを
        /// </summary>
        /// <param name="s"></param>
        /// <param name="count"></param>
        /// <param name="lv"></param>
        /// <returns></returns>
        public override SelectRange PointToRange(long s, int count, int lv = 0)
        {
            // Points are counted against the level file lv, with level 0 by default.
            string p = prm.GetCachePath(string.Format(MBK_CACHE_NAME_FORMAT, prm.Ch, lv), prm.HashName);
            return PointToRange(s, count, p, MBK_INFO_NAME_FORMAT);
        }

        /// <summary>
        /// Returns the order unchanged and ignores r.
        /// </summary>
        protected override ICalcOrder ToFixedLastOne(ICalcOrder reorder, double r)
        {
            return reorder;
        }

    }
};
