/*
 * Applies calibration values through one lazily created shared instance. The factory turns
 * parameters into orders, and each order's value is written to its parameter. GetInstance builds
 * the factory with two file readers, a CalibrateFileReader and a
 * CalibrateFileReaderForDividedFile, and gives each its own validator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VenusCore.Gears.Parameters;

// <auto_calibrate>
namespace VenusCore.Gears.Calibrator.AutoCalibrator
{
    public class AutoCalibrator
    {
        #region static
        private static AutoCalibrator Instance = null;
        #endregion static

        private AutoCalibrator(IAutoCalibrateOrderFactory factory)
        {
            this.factory = factory;
        }

        public void DoCalibrate(IEnumerable<Parameter> parameters)
        {
            var list = factory.Make(parameters);
            // If there are no orders, no parameter is changed.
            if (list.Count <= 0) return;
            list.ForEach(order =>
            {
                // If two orders target the same parameter, the later one's value is the one that
                // remains.
                order.Parameter.CalibrationValue = order.CalibrationValue;
            });
        }

        #region static関数
        public static AutoCalibrator GetInstance()
        {
            // Only the first call creates the instance; every later call returns that same object.
            if (Instance == null)
            {
                Instance = new AutoCalibrator(new AutoCalibrateOrderFactory(new CalibrateFileReader[] { new CalibrateFileReader(new CalibrateValueValidater()), new CalibrateFileReaderForDividedFile(new CalibrateValueValidater()) }));
            }

            return Instance;
        }
        #endregion static関数

        private IAutoCalibrateOrderFactory factory = null;
    }
}
// </auto_calibrate>
