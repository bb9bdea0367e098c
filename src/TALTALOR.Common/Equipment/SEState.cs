namespace TALTALOR.Common.Equipment
{
    /// <summary>
    /// The state of a spectroscopic ellipsometer.
    /// </summary>
    public enum SEState
    {
        Stopped
    }
}
