/*
 * Finds the calibration file that sits beside a data file, with the same name and an .inf
 * extension, and reads it into (channel, calibration) pairs. TryRead checks that the file exists,
 * then TryParse checks the header and hands each later line to TryParseLine, which splits it into
 * six fields and converts them through the injected validater. A list is returned only when every
 * line parses and no channel repeats. A missing file, wrong header, bad line, IOException or
 * duplicate channel gives null instead of a partial list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Haskellable.Code.Monads.Maybe;
using System.IO;
using VenusCore.Gears.Project;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Calibrator.AutoCalibrator
{
    //FileReader
    public class CalibrateFileReader : ICalibrateFileReader
    {
        #region Fields

        /// <summary>
        /// Minimum field count per data line; fields past the sixth are ignored.
        /// </summary>
        protected static readonly int COL_NUM = 6;
        protected ICalibrateValueValidater validater;

        #endregion

        #region Consts & ReadOnlys

        #endregion

        #region Constructors & Destructors

        public CalibrateFileReader(ICalibrateValueValidater validater)
        {
            this.validater = validater;
        }

        #endregion

        #region Properties

        #endregion

        #region Methods

        #region Events Handlers

        #endregion

        #region ICalibrateFileReader

        /// <summary>
        /// キャリブレーションファイルを探し、データを取得する。
        /// </summary>
        /// <returns>キャリブレーションファイルが見つかればそのデータを返す。</returns>
        public IEnumerable<Tuple<int, ICalibration>> TryRead(string fullname)
        {
            IEnumerable<Tuple<int, ICalibration>> ret = null;

            string inf_filename = string.Empty;
            // Returns null when no matching .inf file exists.
            if (!this.IsExsistsCalibrateFile(fullname, out inf_filename)) return ret;

            //見つかったキャリブ情報をファイルから呼び出す
            return this.TryParse(inf_filename);
        }

        /// <summary>
        /// キャリブレーションファイルを探す。
        /// </summary>
        /// <returns>キャリブレーションファイルが見つかればtrueを返す。</returns>
        protected virtual bool IsExsistsCalibrateFile(string fullname, out string inffile)
        {
            inffile = string.Empty;
            // For a data file such as dir\rec.wav this yields dir\rec.inf, kept only if that file
            // exists.
            var inf_filenameNotExt = from filename in fullname.ToMaybe() //キャリブレーションファイルを探してみる。
                                     let outtext = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename))
                                     let inf = string.Format("{0}.inf", outtext)
                                     where File.Exists(inf)
                                     select inf;
            if (inf_filenameNotExt.IsSomething)
            {
                inffile = inf_filenameNotExt.Return();
            }
            return inf_filenameNotExt.IsSomething;
        }

        protected IEnumerable<Tuple<int, ICalibration>> TryParse(string filename)
        {
            var ret = new List<Tuple<int, ICalibration>>();
            try{
            using (var reader = new StreamReader(File.Open(filename, FileMode.Open), Encoding.UTF8))
            {
                // An empty file gives null below, since ReadLine returns null and the comparison
                // fails.
                var line = reader.ReadLine();

                // The header must match this text exactly, quotes included; a file with only the
                // header returns an empty list.
                if (string.Compare(@"""Channel"",""EU"",""Value/Bit [EU/WAVE]"",""Value/Volt [EU/V]"",""Offset [EU]"",""dB reference [EU]""", line) != 0)
                {    // (CH), (Unit#), (Value/Bit [EU/WAVE]), (Value/Volt [EU/V]), (Offset [EU]), (dB)

                    return null;
                }

                // Peek returns -1 at end of stream, so every remaining line is parsed.
                while (0 <= reader.Peek())
                {
                    Tuple<int, ICalibration> cali;
                    var line2 = reader.ReadLine();

                    if (this.TryParseLine(line2, out cali))
                    {
                        ret.Add(cali);
                    }
                    else
                    {
                        // One bad line discards the whole file.
                        return null;
                    }

                }
            }
            }catch(IOException){
                return null;
            }
            // Each channel may appear once; e.g. two rows for channel 1 make the whole file
            // rejected.
            if (ret.Count != ret.Select(x => x.Item1).Distinct().Count())
            {
                ret.Clear();
                return null;
            }

            return ret;
        }

        private bool TryParseLine(string line, out Tuple<int, ICalibration> dest)

        {
            dest = null;
            var items = line.Split(',');
            // Quotes are stripped after splitting on commas.
            items = items.Select(x => x.Replace("\"", "")).ToArray();
            if (items.Length < COL_NUM) return false;

            var ch = 0;
            // Each validater call both checks a field and writes its converted value through ref;
            // the first failure rejects the line.
            if (!validater.IsValidatedChannel(items[0], ref ch)) return false;

            var unit = string.Empty;
            if (!validater.IsValidatedEU(items[1], ref unit)) return false;

            var value_per_Bit = 0.0;
            if (!validater.IsValidatedValuePerBit(items[2], ref value_per_Bit)) return false;

            var value_per_Vot = 0.0;
            if (!validater.IsValidatedValuePerVolt(items[3], ref value_per_Vot)) return false;

            var offset = 0.0;
            if (!validater.IsValidatedOffset(items[4], ref offset)) return false;

            var dbRef = 0.0;
            if (!validater.IsValidatedDBReference(items[5], ref dbRef)) return false;

            dest = new Tuple<int, ICalibration>(ch, new Calibration(isNotEmpty: true) { Unit = unit, ValuePerBit = value_per_Bit, ValuePerVolt = value_per_Vot, OffsetValue = offset, DBRef = dbRef });

            return true;
        }
        #endregion

        #endregion
    }
}
