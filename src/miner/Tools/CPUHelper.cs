namespace miner.Tools
{
    /// <summary>
    /// CPU sensors. getGpusInfo opens it before its loop but reads nothing from it, so opening has
    /// nothing to prepare.
    /// </summary>
    public class CPUHelper
    {
        public void open()
        {
        }
    }
}
