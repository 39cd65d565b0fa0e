/*
 * Reads the file named by its full path into pairs of an int and an ICalibration.
 */
using System;
using System.Collections.Generic;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Calibrator.AutoCalibrator
{
    public interface ICalibrateFileReader
    {
        IEnumerable<Tuple<int, ICalibration>> TryRead(string fullname);
    }
}
