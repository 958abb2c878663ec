namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces
{
    /// <summary>
    /// Enum for Panel variants family wise.
    /// </summary>
    public enum PanelVariants
    {
        /// <summary>
        /// Each family has a base variant plus its clip-mode variant, and Fusion also has a variant
        /// without a display.
        /// </summary>
        FusionPanel,
        FusionPanelClipMode,
        FusionPanelWithoutDisplay,
        PearlAP,
        PearlClip,
        ID3000AP,
        ID3000Clip,
        /// <summary>
        /// Unknown is the fallback for a panel that matches no family.
        /// </summary>
        Unknown
    }
}
