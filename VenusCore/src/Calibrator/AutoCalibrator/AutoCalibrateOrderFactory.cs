namespace VenusCore.Gears.Calibrator.AutoCalibrator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Haskellable.Code.Monads.Maybe;
    using VenusCore.Gears.Parameters;

    /// <summary>自動校正に使用する Order のファクトリクラス</summary>
    public class AutoCalibrateOrderFactory : IAutoCalibrateOrderFactory
    {
        private IEnumerable<ICalibrateFileReader> readers;
        private Func<ICalibrateFileReader, int> sortRule;

        /// <summary>Initializes a new instance of the <see cref="AutoCalibrateOrderFactory"/> class.</summary>
        /// <param name="readers">使用される複数のリーダ</param>
        public AutoCalibrateOrderFactory(IEnumerable<ICalibrateFileReader> readers)
        {
            this.readers = readers;
            // Lower keys are tried first: divided-file readers (0), then the plain reader (100),
            // then any other reader type (1000).
            this.sortRule = Fn.New<ICalibrateFileReader, int>(reader =>
            {
                return reader.ToCaseOf()
                    .Match<CalibrateFileReader, int>(_ => 100)
                    .Match<CalibrateFileReaderForDividedFile>(_ => 0)
                    .Return(1000);
            });
        }

        /// <summary>IEnumerable<Parameter> からオーダークラスを返します</summary>
        /// <param name="Parameter">入力となる IEnumerable<Parameter></param>
        /// <returns> IEnumerable<IAutoCalibrateOrder></returns>
        public List<IAutoCalibrateOrder> Make(IEnumerable<Parameter> parameters)
        {
            // Parameters are grouped by the full path of their first file; parameters without a
            // file get no order.
            Dictionary<string, List<Parameter>> channelDic = new Dictionary<string, List<Parameter>>();
            parameters.ForEach(x =>
            {
                var wav = x.Files.FirstOrNothing();
                if (wav.IsSomething)
                {
                    var path = wav.Return(null).FileInfo.FullName;
                    if (!channelDic.ContainsKey(path))
                    {
                        channelDic[path] = new List<Parameter>();
                    }

                    channelDic[path].Add(x);
                }
            });

            // Files that no reader can read are dropped here.
            var calibDics = from pair in channelDic
                            let calibs = this.DistinctCalibs(pair.Key)
                            where calibs != null
                            select new { pair, calibs };

            // The calibration channel numbers from the file are one-based, while Parameter.Ch is
            // zero-based, hence the +1. Each calibration list is matched only against the parameters
            // of the file it came from.
            var orders = (from entry in calibDics
                         from calib in entry.calibs
                         from parameter in entry.pair.Value
                         where calib.Item1 == parameter.Ch + 1
                         select new AutoCalibrateOrder
                         {
                             // The parameter's own calibration is used as the base, and only the
                             // five fields read from the file replace its values.
                             CalibrationValue = Calibration.NewNotEmpty(parameter.CalibrationValue).ToMaybe().On(x =>
                             {
                                 x.ValuePerBit = calib.Item2.ValuePerBit;
                                 x.ValuePerVolt = calib.Item2.ValuePerVolt;
                                 x.DBRef = calib.Item2.DBRef;
                                 x.Unit = calib.Item2.Unit;
                                 x.OffsetValue = calib.Item2.OffsetValue;
                             }).Return(null),
                             Parameter = parameter
                         }).ToList();

            // The query has been materialized, so these assignments act on the orders that are
            // returned.
            orders.ForEach(order =>
            {
                order.CalibrationValue.Bit = order.Parameter.CalibrationValue.Bit;
            });

            // Returned orders carry the Bit of their parameter's calibration.
            return orders.ToList<IAutoCalibrateOrder>();
        }

        /// <summary>ファイルからユニークな Calibration 値を検索する</summary>
        /// <param name="filename">検索するファイル名</param>
        /// <returns>ファイル内のユニークなCalibration値(なければnull)</returns>
        private IEnumerable<Tuple<int, ICalibration>> DistinctCalibs(string filename)
        {
            IEnumerable<Tuple<int, ICalibration>> calibs = null;

            // リーダを優先順位の順にソートする。
            var SortedReaders = readers.OrderBy(sortRule).ToList();

            // 優先順位の順に読み込み、最初に読み込めた結果を使用する。
            foreach (var reader in SortedReaders)
            {
                // The first reader in priority order that returns non-null wins, and later readers
                // are not tried; the result is null only when every reader returns null.
                if ((calibs = reader.TryRead(filename)) != null)
                {
                    break;
                }
            }

            return calibs;
        }
    }
}
