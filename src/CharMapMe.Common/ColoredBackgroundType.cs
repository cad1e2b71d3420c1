namespace CharMapMe.Common
{
    /// <summary>
    /// Highlight mode of the characters with chartags, in the order of the "Highlight special chars" box.
    /// </summary>
    public enum ColoredBackgroundType
    {
        /// <summary>
        /// Members are ordinal, so reordering shifts the numeric value of every later entry.
        /// </summary>
        Solid,
        InvertSolid,
        Gradient,
        InvertGradient,
        Texture1,
        Texture2
    }
}
