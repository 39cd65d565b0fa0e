using System;

namespace VenusCore.Gears.Calculations.Actions
{
    /// <summary>
    /// 時系列データ構造体です。
    /// </summary>
    public struct TPoint : IDisposable
    {
        /// <summary>
        /// データの最小値を表す特別な値を返します。
        /// </summary>
        public static TPoint Min { get { return min; } }

        /// <summary>
        /// データの最大値を表す特別な値を返します。
        /// </summary>
        public static TPoint Max { get { return max; } }

        /// <summary>
        /// 2つのインスタンスが等しいかどうかを比較します。
        /// </summary>
        /// <param name="v1">インスタンス1</param>
        /// <param name="v2">インスタンス2</param>
        /// <returns></returns>
        public static bool operator ==(TPoint v1, TPoint v2)
        {
            // Compares only the time and the value; the cached Date does not take part in
            // equality.
            return v1.X == v2.X && v1.Y == v2.Y;
        }

        /// <summary>
        /// 2つのインスタンスが等しくないかどうかを比較します。
        /// </summary>
        /// <param name="v1">インスタンス1</param>
        /// <param name="v2">インスタンス2</param>
        /// <returns></returns>
        public static bool operator !=(TPoint v1, TPoint v2)
        {
            return !(v1 == v2);
        }

        /// <summary>
        /// データの最小値を表す特別な値です。
        /// </summary>
        private static TPoint min = new TPoint() { X = long.MinValue, Y = double.NegativeInfinity };
        /// <summary>
        /// データの最大値を表す特別な値です。
        /// </summary>
        private static TPoint max = new TPoint() { X = long.MinValue, Y = double.PositiveInfinity };

        /// <summary>
        /// 指定された数値から要素を初期化します。
        /// </summary>
        /// <param name="x">ticks</param>
        /// <param name="y">データの値</param>
        public TPoint(long x, double y)
            : this()
        {
            this.x = x;
            // Clears the cached DateTime so that Date is rebuilt from the new ticks.
            this.d = null;
            this.Y = y;
        }

        private long x;
        private DateTime? d;
        /// <summary>
        /// 時系列データの時間を ticks で取得または設定します。
        /// </summary>
        public long X
        {
            get { return x; }
            // Any change of ticks drops the cached DateTime, keeping Date consistent with X.
            set { x = value; d = null; }
        }
        /// <summary>
        /// データの値を取得または設定します。
        /// </summary>
        public double Y { get; set; }
        /// <summary>
        /// 時系列データの時間を DateTime 型で取得します。
        /// </summary>
        public DateTime Date
        {
            // Builds the DateTime lazily and caches it. Because this is a struct, the cache is
            // kept only when the property is read on a variable, not on a copy. Ticks outside the
            // DateTime range, such as those of Min and Max, throw here.
            get
            {
                if (d == null) d = new DateTime(this.X);
                return d.Value;
            }
        }

        /// <summary>
        /// リソースを解放します。
        /// </summary>
        public void Dispose()
        {
            // Only clears the cached DateTime; it holds no other resource.
            this.d = null;
        }
    }

    /// <summary>
    /// 周波数データ構造体です。
    /// </summary>
    public struct FPoint
    {
        /// <summary>
        /// データの最小値を表す特別な値を返します。
        /// </summary>
        public static FPoint Min { get { return min; } }

        /// <summary>
        /// データの最大値を表す特別な値を返します。
        /// </summary>
        public static FPoint Max { get { return max; } }

        /// <summary>
        /// 2つのインスタンスが等しいかどうかを比較します。
        /// </summary>
        /// <param name="v1">インスタンス1</param>
        /// <param name="v2">インスタンス2</param>
        /// <returns></returns>
        public static bool operator ==(FPoint v1, FPoint v2)
        {
            // X is NaN in Min and Max, and NaN never equals itself, so == is false even when Min
            // is compared with Min.
            return v1.X == v2.X && v1.Y == v2.Y;
        }

        /// <summary>
        /// 2つのインスタンスが等しくないかどうかを比較します。
        /// </summary>
        /// <param name="v1">インスタンス1</param>
        /// <param name="v2">インスタンス2</param>
        /// <returns></returns>
        public static bool operator !=(FPoint v1, FPoint v2)
        {
            return !(v1 == v2);
        }

        /// <summary>
        /// データの最小値を表す特別な値です。
        /// </summary>
        private static FPoint min = new FPoint() { X = double.NaN, Y = double.NegativeInfinity };
        /// <summary>
        /// データの最大値を表す特別な値です。
        /// </summary>
        private static FPoint max = new FPoint() { X = double.NaN, Y = double.PositiveInfinity };

        /// <summary>
        /// 指定された数値から要素を初期化します。
        /// </summary>
        /// <param name="x">周波数</param>
        /// <param name="y">データの値</param>
        public FPoint(double x, double y)
            : this()
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// データの周波数を取得または設定します。
        /// </summary>
        public double X { get; set; }
        /// <summary>
        /// データの値を取得または設定します。
        /// </summary>
        public double Y { get; set; }
    }

    /// <summary>
    /// 時系列データ構造体です。
    /// </summary>
    public struct TPoint3D : IDisposable
    {
        /// <summary>
        /// データの最小値を表す特別な値を返します。
        /// </summary>
        public static TPoint3D Min { get { return min; } }

        /// <summary>
        /// データの最大値を表す特別な値を返します。
        /// </summary>
        public static TPoint3D Max { get { return max; } }

        /// <summary>
        /// 2つのインスタンスが等しいかどうかを比較します。
        /// </summary>
        /// <param name="v1">インスタンス1</param>
        /// <param name="v2">インスタンス2</param>
        /// <returns></returns>
        public static bool operator ==(TPoint3D v1, TPoint3D v2)
        {
            return v1.X == v2.X && v1.Y == v2.Y && v1.Z == v2.Z;
        }

        /// <summary>
        /// 2つのインスタンスが等しくないかどうかを比較します。
        /// </summary>
        /// <param name="v1">インスタンス1</param>
        /// <param name="v2">インスタンス2</param>
        /// <returns></returns>
        public static bool operator !=(TPoint3D v1, TPoint3D v2)
        {
            return !(v1 == v2);
        }

        /// <summary>
        /// データの最小値を表す特別な値です。
        /// </summary>
        private static TPoint3D min = new TPoint3D() { X = long.MinValue, Y = double.NegativeInfinity, Z = double.NegativeInfinity };
        /// <summary>
        /// データの最大値を表す特別な値です。
        /// </summary>
        private static TPoint3D max = new TPoint3D() { X = long.MinValue, Y = double.PositiveInfinity, Z = double.PositiveInfinity };

        /// <summary>
        /// 指定された数値から要素を初期化します。
        /// </summary>
        /// <param name="x">ticks</param>
        /// <param name="y">データの値</param>
        /// <param name="z">データの値</param>
        public TPoint3D(long x, double y, double z)
            : this()
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        private long x;
        private DateTime? d;
        /// <summary>
        /// 時系列データの時間を ticks で取得または設定します。
        /// </summary>
        public long X
        {
            get { return x; }
            set { x = value; d = null; }
        }
        /// <summary>
        /// データの値を取得または設定します。
        /// </summary>
        public double Y { get; set; }
        /// <summary>
        /// データの値を取得または設定します。
        /// </summary>
        public double Z { get; set; }
        /// <summary>
        /// 時系列データの時間を DateTime 型で取得します。
        /// </summary>
        public DateTime Date
        {
            get
            {
                if (d == null) d = new DateTime(this.X);
                return d.Value;
            }
        }

        /// <summary>
        /// リソースを解放します。
        /// </summary>
        public void Dispose()
        {
            this.d = null;
        }
    }
}
