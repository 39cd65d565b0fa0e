namespace Drameza.CalculationModule
{
    /// <summary>
    /// Result of a calculation call, mapped from the native status by Util.ConvertNativeErrorStatus.
    /// </summary>
    public enum ErrorStatus
    {
        Success,
        ErrorParam,
        ErrorPersistent,
        ErrorMemory,
        ErrorFs,
        ErrorOthers,
    }

    /// <summary>
    /// PERSISTENT_OFF starts a filter from cleared state; PERSISTENT_ON carries its state over from the last block.
    /// </summary>
    public enum FlgPersistent
    {
        PERSISTENT_OFF = 0,
        PERSISTENT_ON = 1,
    }

    /// <summary>
    /// LAST_BLOCK_ON marks the final block of a run.
    /// </summary>
    public enum FlgLastBlock
    {
        LAST_BLOCK_OFF = 0,
        LAST_BLOCK_ON = 1,
    }

    /// <summary>
    /// Bit n selects channel n of an interleaved wave (channel 3 is 8).
    /// </summary>
    [System.Flags]
    public enum ChannelMask
    {
    }

    /// <summary>
    /// Filters of FreqencyDomainFilterForSpectrum; from A on they are FrequencyWeighting + 3.
    /// </summary>
    public enum FilterType
    {
        FIRST_ORDER_DIFFERENTIATION = 0,
        SECOND_ORDER_DIFFERENTIATION = 1,
        FIRST_ORDER_INTEGRATION = 2,
        SECOND_ORDER_INTEGRATION = 3,
        A = 4, C, CtoA, G, LvH, LvV, Wb, Wd, Wm, Hv,
    }
}

namespace Drameza.CalculationModule.FFT
{
    public enum WindowType { RECTANGLE, HANNING, HAMMING, FLATTOP }

    /// <summary>
    /// All holds the maximum of every line; One keeps the whole spectrum of the frame with the largest overall value.
    /// </summary>
    public enum MaxType { All, One }

    public enum SpectrumType { LinearPower, LinearAmplitude, PsdPower, PsdAmplitude }

    public enum AmplitudeType { PEAK, RMS }

    /// <summary>
    /// NORMAL: linear average over the first aveNum frames, then a running average of that length.
    /// </summary>
    public enum AveType { NORMAL }
}
