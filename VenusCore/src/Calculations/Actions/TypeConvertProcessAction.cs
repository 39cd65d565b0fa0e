using System;
using Drameza.CalculationModule;
using VenusCore.Gears.Contexts;

namespace VenusCore.Gears.Calculations.Actions
{
    /// <summary>
    /// バイトデータをダブル配列データに変換
    /// </summary>
    public class TypeConvertProcessAction : CalcAction
    {
        #region メンバー変数

        /// <summary>
        /// 収録軸値変換処理
        /// </summary>
        TypeConvertProcess typeConvertProcess;

        /// <summary>
        /// 疑似バッファー１
        /// </summary>
        double[][] buff01;

        /// <summary>
        /// 疑似バッファー２
        /// </summary>
        double[][] buff02;

        /// <summary>
        /// 疑似バッファ切り替え判別子
        /// </summary>
        bool buffSwitch;

        /// <summary>
        /// データのチャンネル数
        /// </summary>
        int ch;

        /// <summary>
        /// 変換データが２次元配列のビット数
        /// </summary>
        int bps;

        /// <summary>
        /// 変換データのチャンネル数
        /// </summary>
        int chNum;

        /// <summary>
        /// １ブロック内の総サンプル数
        /// </summary>
        int oneBlockSize;

        #endregion

        #region メソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="bps">１サンプルあたりのバイト数</param>
        /// <param name="chNum">チャンネル数</param>
        /// <param name="chNo">該当するチャンネルを表すビットマスク</param>
        /// <param name="buffSize">生産したBYTE配列のサイズ</param>
        /// <param name="next">アクションキック</param>
        public TypeConvertProcessAction(int bps, int chNum, int chNo, int buffSize, params RollAction[] next)
            : base(next)
        {
            // Each channel buffer holds buffSize doubles, the byte block size, which is at least
            // the sample count.
            oneBlockSize = buffSize;
            ch = chNo;
            this.bps = bps;
            this.chNum = chNum;

            // 型変換計算処理
            typeConvertProcess = new TypeConvertProcess();
            // Channel number n becomes mask bit 2^n, e.g. channel 3 gives 8.
            typeConvertProcess.SetParam(this.bps, this.chNum, (ChannelMask)Math.Pow(2, ch));
        }

        /// <summary>
        /// バッファの初期化と生成
        /// </summary>
        public override void InitBuff()
        {
            // 疑似バッファの生成
            buff01 = new double[chNum][];
            // Two sets alternate so the array returned last stays intact while the next block is
            // converted.
            buff02 = new double[chNum][];
            for (int i = 0; i < chNum; i++)
            {
                buff01[i] = new double[oneBlockSize];
                buff02[i] = new double[oneBlockSize];
            }
        }

        /// <summary>
        /// バッファの破棄
        /// </summary>
        public override void DeleteBuff()
        {
            // 疑似バッファの破棄
            for (int i = 0; i < buff01.Length; i++)
            {
                // DeleteBuff assumes InitBuff ran first; otherwise buff01 is null.
                buff01[i] = null;
                buff02[i] = null;
            }
        }

        /// <summary>
        /// 処理本体
        /// </summary>
        /// <param name="arg">BYTE配列データ</param>
        /// <returns>変換データ</returns>
        public override object Func(object arg)
        {
            // 配列をOutput型に突っ込んであります
            Output<byte[]> td = (Output<byte[]>)arg;

            // 疑似バッファ取得
            var buff = GetBuff();

            // x値バッファの取得
            var size = typeConvertProcess.GetOutputSize(td.size);

            // 処理
            typeConvertProcess.Exec(td.data, td.size, buff);

            // x値のみ置き換え
            return new Output<double[]>() { data = buff[0], size = size };
        }

        /// <summary>
        /// バッファ切り替え
        /// </summary>
        /// <returns></returns>

        private double[][] GetBuff()
        {
            // バッファの切り替え
            this.buffSwitch = !this.buffSwitch;

            // Consumers must finish with a block before the next-but-one call reuses it.
            return buffSwitch ? buff01 : buff02;
        }

        /// <summary>
        /// リセット処理
        /// </summary>
        protected override void ResetFunc()
        {
        }

        /// <summary>
        /// IDisposableを実装
        /// </summary>
        public override void Dispose()
        {
            // Drops both buffer sets before Reset, so buffers must be recreated with InitBuff
            // before further use.
            buff01 = buff02 = null;
            Reset();
        }

        #endregion
    }
}
