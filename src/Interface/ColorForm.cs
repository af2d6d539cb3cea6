namespace VL1.Interface
{
    /// <summary>
    /// A window or control that takes its colours from ColorHelper's set for prefs.colorGroup.
    /// </summary>
    public interface ColorForm
    {
        void setColorScheme();
    }
}
